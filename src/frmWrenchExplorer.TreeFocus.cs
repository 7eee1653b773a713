/*
 * Handles a change of focused node in the xtlExplorer tree. It reloads the grid for the node's
 * GENO_KEY and shows or hides the sm and tsmsb item sets to match the node's OBJECT type. It adds
 * a browse-history entry when the node differs from the one stored at the current history
 * position. It then enables or disables the back and forward buttons from the form's shared
 * history counters iCurrentSlNo and iLastSlNo. The previous key is read from oDsStoreHistory
 * before any SaveBrowseHistory call, so the comparison is against the history as it stood before
 * this focus change. GetItSplit parses a criteria WHERE-clause into one row per table-prefixed
 * column and value, and IsCustomCriteriaCorrespondencePF looks up a folder's criteria id for the
 * criteria-holder layout.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using DevExpress.XtraTreeList;
using Shared;
using DevExpress.XtraPivotGrid;


namespace WelleRa
{
    public partial class frmWrenchExplorer : System.Windows.Forms.Form, IExplorer
    {
        #region TreeListEvents
        /// <summary>
        /// Runs in three stages: the grid reload and type read, the menu switch and history save
        /// inside an inner try, and then the context menu and back/forward buttons. The finally
        /// block resets bCallLoadDocuments and iPFCriteriaID on every exit, including the early
        /// returns in the catch blocks.
        /// </summary>
        private void xtlExplorer_AfterFocusNode(object sender, NodeEventArgs e)
        {
            string sErr = string.Empty;
            // Keeps -1 if the GENO_KEY read below throws; the outer empty catch then skips all
            // later work.
            int iMyGeno_Key = -1;
            #region TryCatch

            try
            {
                // Editing is turned off on every focus change for both the tree and the rule-name
                // column, so a node never opens in edit mode just by being focused.
                xtlExplorer.OptionsBehavior.Editable = false;
                trclRULE_NAME.OptionsColumn.AllowEdit = false;
                // Reads the first selected node. An exception here, or anywhere outside the inner
                // try, is swallowed by the outer empty catch, so menus and history buttons keep
                // their old state while the finally block still runs.
                iMyGeno_Key = oTools.ConvertToInt(this.xtlExplorer.Selection[0]["GENO_KEY"].ToString());
                // The grid is reloaded before any menu work, so a later failure in the menu logic
                // does not stop the grid from showing the new node's data.
                this.FillGridNew(iMyGeno_Key, 0);
                int iObjectType = -1;
                bool bIsCorrespondence = false;
                // Convert.ToInt32 throws on a value it cannot convert, which sends control to the
                // outer catch and leaves the menus unchanged.
                iObjectType = System.Convert.ToInt32(xtlExplorer.Selection[0]["OBJECT"]);
                #region WrenchForeward

                // Stays -1 when the history has no row for the current position, so any real key
                // compares unequal and a history entry is saved.
                int iPreviousObjectKey = -1;
                int iCurrentObjectKey = -1;
                DataRow[] drGetRows = null;
                try
                {
                    // A node whose GENO_KEY is 1 is treated as correspondence from the start; the
                    // flag only affects the multi-document items in the document case.
                    if (oTools.ConvertToInt(this.xtlExplorer.Selection[0]["GENO_KEY"].ToString()) == 1)
                        bIsCorrespondence = true;
                    // History is read only when the history DataSet has a first table with at
                    // least one row; otherwise iLastSlNo keeps whatever value it had before.
                    if (oDsStoreHistory != null && oDsStoreHistory.Tables.Count > 0 && oDsStoreHistory.Tables[0].Rows.Count > 0)
                    {

                        // The last row's SlNO becomes iLastSlNo. TryParse writes 0 on failure, so
                        // an unparsable serial number makes iLastSlNo 0 rather than leaving it as
                        // it was.
                        Int32.TryParse(oDsStoreHistory.Tables[0].Rows[oDsStoreHistory.Tables[0].Rows.Count - 1]["SlNO"].ToString(), out iLastSlNo);
                        // Finds the history row at the current position iCurrentSlNo; its key is
                        // what the focused node is compared against before saving history.
                        drGetRows = oDsStoreHistory.Tables[0].Select("SlNo=" + iCurrentSlNo + "");
                        if (drGetRows != null && drGetRows.Length > 0)
                        {
                            // The history table stores the key in a GENOKEY column, not GENO_KEY
                            // as in the tree. A parse failure gives 0 here.
                            Int32.TryParse(drGetRows[0]["GENOKEY"].ToString(), out iPreviousObjectKey);
                        }
                    }
                    // Search is enabled by default and is switched off again only for criteria
                    // image index 1 or recycle-bin nodes further down.
                    this.tsmSearchItems.Enabled = true;
                    // Each case sets the sm items and the matching tsmsb items to the same layout.
                    // Types with no case of their own fall to default, which changes only the
                    // tsmsb items.
                    switch (iObjectType)
                    {
                        // Document layout: the single- and multi-document items are shown and
                        // every other item is hidden.
                        case 0: //Document
                            this.smSingleDocument.Visible = true;
                            this.smMultipleDocument.Visible = true;
                            this.smProject.Visible = false;
                            this.smEnquiry.Visible = false;
                            this.smMeterial.Visible = false;
                            this.smStandard.Visible = false;
                            tsmsbSingleDoc.Visible = true;
                            tsmsbMultiDocs.Visible = true;
                            tsmsbProject.Visible = false;
                            tsmsbEnquiry.Visible = false;
                            tsmsbStandardBOM.Visible = false;
                            tsmsbMaterialBOM.Visible = false;
                            Int32.TryParse(this.xtlExplorer.Selection[0]["GENO_KEY"].ToString(), out iCurrentObjectKey);
                            // History is saved only on a real move. For example, refocusing key 42
                            // while the history row at the current position also holds 42 adds
                            // nothing.
                            if (iCurrentObjectKey != iPreviousObjectKey)
                            {
                                SaveBrowseHistory();
                            }

                            try
                            {
                                // When CORR_SOURCE is "1" the document counts as correspondence.
                                if (xtlExplorer.Selection[0]["CORR_SOURCE"].ToString() == "1")
                                {//Corr source =1
                                    bIsCorrespondence = true;
                                }
                            }
                            catch
                            {

                                // If reading CORR_SOURCE throws, the source is looked up by key
                                // instead, and a result of 1 marks the document as correspondence.
                                if (GetCorrespondenceSource(iCurrentObjectKey.ToString()) == 1)
                                    bIsCorrespondence = true;
                            }

                            // Correspondence documents hide both multi-document items; other
                            // documents re-show them.
                            if (bIsCorrespondence)
                            {
                                smMultipleDocument.Visible = false;
                                tsmsbMultiDocs.Visible = false;
                            }
                            else
                            {
                                smMultipleDocument.Visible = true;
                                tsmsbMultiDocs.Visible = true;
                            }
                            break;
                        // Leaves every item's visibility as the previous node left it and saves no
                        // history.
                        case 1:  //Personal Shortcut
                            break;
                        case 2:  //Copy Document
                            #region Copy doc
                            // Copy-document nodes hide every item in both sets but still record
                            // history.
                            this.smProject.Visible = false;
                            this.smEnquiry.Visible = false;
                            this.smSingleDocument.Visible = false;
                            this.smMultipleDocument.Visible = false;
                            this.smMeterial.Visible = false;
                            this.smStandard.Visible = false;
                            tsmsbSingleDoc.Visible = false;
                            tsmsbMultiDocs.Visible = false;
                            tsmsbProject.Visible = false;
                            tsmsbEnquiry.Visible = false;
                            tsmsbStandardBOM.Visible = false;
                            tsmsbMaterialBOM.Visible = false;
                            Int32.TryParse(this.xtlExplorer.Selection[0]["GENO_KEY"].ToString(), out iCurrentObjectKey);
                            if (iCurrentObjectKey != iPreviousObjectKey)
                            {
                                SaveBrowseHistory();
                            }
                            #endregion
                            break;
                        case 3:  //Folder
                            #region Folder
                            // Folder nodes hide every item and record history, the same as the
                            // copy-document case.
                            this.smProject.Visible = false;
                            this.smEnquiry.Visible = false;
                            this.smSingleDocument.Visible = false;
                            this.smMultipleDocument.Visible = false;
                            this.smMeterial.Visible = false;
                            this.smStandard.Visible = false;
                            tsmsbSingleDoc.Visible = false;
                            tsmsbMultiDocs.Visible = false;
                            tsmsbProject.Visible = false;
                            tsmsbEnquiry.Visible = false;
                            tsmsbStandardBOM.Visible = false;
                            tsmsbMaterialBOM.Visible = false;
                            Int32.TryParse(this.xtlExplorer.Selection[0]["GENO_KEY"].ToString(), out iCurrentObjectKey);
                            if (iCurrentObjectKey != iPreviousObjectKey)
                            {
                                SaveBrowseHistory();
                            }
                            #endregion
                            break;
                        case 4: //Physical Folder 
                            // Physical folders use the same all-hidden layout with a history save.
                            this.smProject.Visible = false;
                            this.smEnquiry.Visible = false;
                            this.smSingleDocument.Visible = false;
                            this.smMultipleDocument.Visible = false;
                            this.smMeterial.Visible = false;
                            this.smStandard.Visible = false;
                            tsmsbSingleDoc.Visible = false;
                            tsmsbMultiDocs.Visible = false;
                            tsmsbProject.Visible = false;
                            tsmsbEnquiry.Visible = false;
                            tsmsbStandardBOM.Visible = false;
                            tsmsbMaterialBOM.Visible = false;
                            Int32.TryParse(this.xtlExplorer.Selection[0]["GENO_KEY"].ToString(), out iCurrentObjectKey);
                            if (iCurrentObjectKey != iPreviousObjectKey)
                            {
                                SaveBrowseHistory();
                            }
                            break;
                        case 5:     //TradeStudy Folder.

                            #region tt
                            // Trade-study folders show only the project and enquiry items in both
                            // sets.
                            this.smProject.Visible = true;
                            this.smEnquiry.Visible = true;
                            this.smSingleDocument.Visible = false;
                            this.smMultipleDocument.Visible = false;
                            this.smMeterial.Visible = false;
                            this.smStandard.Visible = false;
                            tsmsbSingleDoc.Visible = false;
                            tsmsbMultiDocs.Visible = false;
                            tsmsbProject.Visible = true;
                            tsmsbEnquiry.Visible = true;
                            tsmsbStandardBOM.Visible = false;
                            tsmsbMaterialBOM.Visible = false;
                            Int32.TryParse(this.xtlExplorer.Selection[0]["GENO_KEY"].ToString(), out iCurrentObjectKey);
                            if (iCurrentObjectKey != iPreviousObjectKey)
                            {
                                SaveBrowseHistory();
                            }
                            #endregion
                            break;
                        case 6: //Recycle bin 
                            // Recycle-bin layout hides everything and also disables new items
                            // below.
                            this.smSingleDocument.Visible = false;
                            this.smMultipleDocument.Visible = false;
                            this.smProject.Visible = false;
                            this.smEnquiry.Visible = false;
                            this.smMeterial.Visible = false;
                            this.smStandard.Visible = false;
                            tsmsbSingleDoc.Visible = false;
                            tsmsbMultiDocs.Visible = false;
                            tsmsbProject.Visible = false;
                            tsmsbEnquiry.Visible = false;
                            tsmsbStandardBOM.Visible = false;
                            tsmsbMaterialBOM.Visible = false;
                            // Stays disabled because the check after the switch re-enables new
                            // items only when the object type is not 6.
                            this.tsmsbNewItems.Enabled = false;
                            Int32.TryParse(this.xtlExplorer.Selection[0]["GENO_KEY"].ToString(), out iCurrentObjectKey);
                            if (iCurrentObjectKey != iPreviousObjectKey)
                            {
                                SaveBrowseHistory();
                            }
                            break;
                        case 8: //Standard Bom
                            // Each of the three category branches sets the same layout, with
                            // material and standard items shown, and saves history. A category
                            // that Convert.ToInt32 cannot parse throws, and the inner catch then
                            // shows a message box and returns.
                            if (System.Convert.ToInt32(xtlExplorer.Selection[0]["OBJECT_CATEGORY"].ToString()) == 0)
                            {   //Document/Task Bom                            
                                this.smSingleDocument.Visible = false;
                                this.smMultipleDocument.Visible = false;
                                this.smProject.Visible = false;
                                this.smEnquiry.Visible = false;
                                this.smMeterial.Visible = true;
                                this.smStandard.Visible = true;
                                tsmsbSingleDoc.Visible = false;
                                tsmsbMultiDocs.Visible = false;
                                tsmsbProject.Visible = false;
                                tsmsbEnquiry.Visible = false;
                                tsmsbStandardBOM.Visible = true;
                                tsmsbMaterialBOM.Visible = true;
                                Int32.TryParse(this.xtlExplorer.Selection[0]["GENO_KEY"].ToString(), out iCurrentObjectKey);
                                if (iCurrentObjectKey != iPreviousObjectKey)
                                {
                                    SaveBrowseHistory();
                                }
                            }
                            else if (System.Convert.ToInt32(xtlExplorer.Selection[0]["OBJECT_CATEGORY"].ToString()) == 1)
                            {    //Request/Activity Bom                             
                                this.smSingleDocument.Visible = false;
                                this.smMultipleDocument.Visible = false;
                                this.smProject.Visible = false;
                                this.smEnquiry.Visible = false;
                                this.smMeterial.Visible = true;
                                this.smStandard.Visible = true;
                                tsmsbSingleDoc.Visible = false;
                                tsmsbMultiDocs.Visible = false;
                                tsmsbProject.Visible = false;
                                tsmsbEnquiry.Visible = false;
                                tsmsbStandardBOM.Visible = true;
                                tsmsbMaterialBOM.Visible = true;
                                Int32.TryParse(this.xtlExplorer.Selection[0]["GENO_KEY"].ToString(), out iCurrentObjectKey);
                                if (iCurrentObjectKey != iPreviousObjectKey)
                                {
                                    SaveBrowseHistory();
                                }
                            }
                            else
                            {   //Bom Root (Project/Cabinet/Standard)                            
                                this.smSingleDocument.Visible = false;
                                this.smMultipleDocument.Visible = false;
                                this.smProject.Visible = false;
                                this.smEnquiry.Visible = false;
                                this.smMeterial.Visible = true;
                                this.smStandard.Visible = true;
                                tsmsbSingleDoc.Visible = false;
                                tsmsbMultiDocs.Visible = false;
                                tsmsbProject.Visible = false;
                                tsmsbEnquiry.Visible = false;
                                tsmsbStandardBOM.Visible = true;
                                tsmsbMaterialBOM.Visible = true;
                                Int32.TryParse(this.xtlExplorer.Selection[0]["GENO_KEY"].ToString(), out iCurrentObjectKey);
                                if (iCurrentObjectKey != iPreviousObjectKey)
                                {
                                    SaveBrowseHistory();
                                }
                            }

                            break;
                        // Invitations, like reports below, change no visibility and record no
                        // history.
                        case 17:    //Invitations
                            break;
                        case 26:    //Reports
                            break;
                        case 27:    //Criteria Holder

                            // Criteria holders start with every item hidden; the image-index
                            // switch below may show some again.
                            this.smSingleDocument.Visible = false;
                            this.smMultipleDocument.Visible = false;
                            this.smProject.Visible = false;
                            this.smEnquiry.Visible = false;
                            this.smMeterial.Visible = false;
                            this.smStandard.Visible = false;
                            tsmsbSingleDoc.Visible = false;
                            tsmsbMultiDocs.Visible = false;
                            tsmsbProject.Visible = false;
                            tsmsbEnquiry.Visible = false;
                            tsmsbStandardBOM.Visible = false;
                            tsmsbMaterialBOM.Visible = false;
                            Int32.TryParse(this.xtlExplorer.Selection[0]["GENO_KEY"].ToString(), out iCurrentObjectKey);
                            if (iCurrentObjectKey != iPreviousObjectKey)
                            {
                                // History is not saved when the focus change came from a refresh
                                // click, from hiding a folder, or from deleting a personal folder.
                                if (!bIsFromRefreshButtonClick && !bIsFromHidePF && !bIsFromDeletePersonalFolder)
                                {
                                    SaveBrowseHistory();
                                }
                            }
                            bool bIsCustomCriteriaPF = false;
                            // A database lookup decides whether this folder's criteria id marks it
                            // as a custom criteria correspondence folder, which trims the document
                            // layout below.
                            bIsCustomCriteriaPF = IsCustomCriteriaCorrespondencePF(System.Convert.ToInt32(this.xtlExplorer.Selection[0]["GENO_KEY"].ToString()));
                            int itest = 0;
                            // If IMAGE_INDEX does not parse, itest is 0, becomes -1 after the
                            // subtraction, and reaches the default case, which leaves the
                            // all-hidden layout in place.
                            Int32.TryParse(this.xtlExplorer.Selection[0]["IMAGE_INDEX"].ToString(), out itest);
                            // The image index minus one picks a layout that mostly mirrors the
                            // outer object-type cases. For example, image index 6 gives 5, which
                            // is the trade-study layout with project and enquiry shown.
                            itest = itest - 1;
                            try
                            {
                                switch (itest)
                                {
                                    // Index 27 changes nothing, so the all-hidden layout set above
                                    // stays.
                                    case 27:
                                        break;
                                    case 0:
                                        // Document layout, as in the outer document case.
                                        this.smSingleDocument.Visible = true;
                                        this.smMultipleDocument.Visible = true;
                                        this.smProject.Visible = false;
                                        this.smEnquiry.Visible = false;
                                        this.smMeterial.Visible = false;
                                        this.smStandard.Visible = false;
                                        tsmsbSingleDoc.Visible = true;
                                        tsmsbMultiDocs.Visible = true;
                                        tsmsbProject.Visible = false;
                                        tsmsbEnquiry.Visible = false;
                                        tsmsbStandardBOM.Visible = false;
                                        tsmsbMaterialBOM.Visible = false;
                                        // For custom criteria folders the single-document toolbar
                                        // item and both multi-document items are hidden, while
                                        // smSingleDocument stays visible.
                                        if (bIsCustomCriteriaPF == true)
                                        {
                                            tsmsbSingleDoc.Visible = false;
                                            tsmsbSingleDoc.Visible = false;
                                            smMultipleDocument.Visible = false;
                                            tsmsbMultiDocs.Visible = false;
                                        }

                                        try
                                        {
                                            // The same CORR_SOURCE read, with the same fallback
                                            // lookup, as the outer document case.
                                            if (xtlExplorer.Selection[0]["CORR_SOURCE"].ToString() == "1")
                                            {//Corr source =1
                                                bIsCorrespondence = true;
                                            }
                                        }
                                        catch
                                        {

                                            if (GetCorrespondenceSource(iCurrentObjectKey.ToString()) == 1)
                                                bIsCorrespondence = true;
                                        }
                                        break;
                                    case 1:
                                        // Hides everything and, unlike the other all-hidden
                                        // layouts, also disables search.
                                        this.smSingleDocument.Visible = false;
                                        this.smMultipleDocument.Visible = false;
                                        this.smProject.Visible = false;
                                        this.smEnquiry.Visible = false;
                                        this.smMeterial.Visible = false;
                                        this.smStandard.Visible = false;
                                        tsmsbSingleDoc.Visible = false;
                                        tsmsbMultiDocs.Visible = false;
                                        tsmsbProject.Visible = false;
                                        tsmsbEnquiry.Visible = false;
                                        tsmsbStandardBOM.Visible = false;
                                        tsmsbMaterialBOM.Visible = false;
                                        this.tsmSearchItems.Enabled = false;
                                        break;
                                    case 2:
                                        this.smSingleDocument.Visible = false;
                                        this.smMultipleDocument.Visible = false;
                                        this.smProject.Visible = false;
                                        this.smEnquiry.Visible = false;
                                        this.smMeterial.Visible = false;
                                        this.smStandard.Visible = false;
                                        tsmsbSingleDoc.Visible = false;
                                        tsmsbMultiDocs.Visible = false;
                                        tsmsbProject.Visible = false;
                                        tsmsbEnquiry.Visible = false;
                                        tsmsbStandardBOM.Visible = false;
                                        tsmsbMaterialBOM.Visible = false;
                                        break;
                                    case 3:
                                        this.smSingleDocument.Visible = false;
                                        this.smMultipleDocument.Visible = false;
                                        this.smProject.Visible = false;
                                        this.smEnquiry.Visible = false;
                                        this.smMeterial.Visible = false;
                                        this.smStandard.Visible = false;
                                        tsmsbSingleDoc.Visible = false;
                                        tsmsbMultiDocs.Visible = false;
                                        tsmsbProject.Visible = false;
                                        tsmsbEnquiry.Visible = false;
                                        tsmsbStandardBOM.Visible = false;
                                        tsmsbMaterialBOM.Visible = false;
                                        break;
                                    case 4:
                                        this.smSingleDocument.Visible = false;
                                        this.smMultipleDocument.Visible = false;
                                        this.smProject.Visible = false;
                                        this.smEnquiry.Visible = false;
                                        this.smMeterial.Visible = false;
                                        this.smStandard.Visible = false;
                                        tsmsbSingleDoc.Visible = false;
                                        tsmsbMultiDocs.Visible = false;
                                        tsmsbProject.Visible = false;
                                        tsmsbEnquiry.Visible = false;
                                        tsmsbStandardBOM.Visible = false;
                                        tsmsbMaterialBOM.Visible = false;
                                        break;
                                    // Trade-study layout, the same as outer case 5.
                                    case 5:
                                        this.smSingleDocument.Visible = false;
                                        this.smMultipleDocument.Visible = false;
                                        this.smProject.Visible = true;
                                        this.smEnquiry.Visible = true;
                                        this.smMeterial.Visible = false;
                                        this.smStandard.Visible = false;
                                        tsmsbSingleDoc.Visible = false;
                                        tsmsbMultiDocs.Visible = false;
                                        tsmsbProject.Visible = true;
                                        tsmsbEnquiry.Visible = true;
                                        tsmsbStandardBOM.Visible = false;
                                        tsmsbMaterialBOM.Visible = false;
                                        break;
                                    case 6:
                                        this.smSingleDocument.Visible = false;
                                        this.smMultipleDocument.Visible = false;
                                        this.smProject.Visible = false;
                                        this.smEnquiry.Visible = false;
                                        this.smMeterial.Visible = false;
                                        this.smStandard.Visible = false;
                                        tsmsbSingleDoc.Visible = false;
                                        tsmsbMultiDocs.Visible = false;
                                        tsmsbProject.Visible = false;
                                        tsmsbEnquiry.Visible = false;
                                        tsmsbStandardBOM.Visible = false;
                                        tsmsbMaterialBOM.Visible = false;
                                        break;
                                    // BOM layout with the same three category branches as outer
                                    // case 8, but without a history save.
                                    case 8:
                                        if (System.Convert.ToInt32(xtlExplorer.Selection[0]["OBJECT_CATEGORY"].ToString()) == 0)
                                        {   //Document/Task Bom                            
                                            this.smSingleDocument.Visible = false;
                                            this.smMultipleDocument.Visible = false;
                                            this.smProject.Visible = false;
                                            this.smEnquiry.Visible = false;
                                            this.smMeterial.Visible = true;
                                            this.smStandard.Visible = true;
                                            tsmsbSingleDoc.Visible = false;
                                            tsmsbMultiDocs.Visible = false;
                                            tsmsbProject.Visible = false;
                                            tsmsbEnquiry.Visible = false;
                                            tsmsbStandardBOM.Visible = true;
                                            tsmsbMaterialBOM.Visible = true;
                                        }
                                        else if (System.Convert.ToInt32(xtlExplorer.Selection[0]["OBJECT_CATEGORY"].ToString()) == 1)
                                        {    //Request/Activity Bom                             
                                            this.smSingleDocument.Visible = false;
                                            this.smMultipleDocument.Visible = false;
                                            this.smProject.Visible = false;
                                            this.smEnquiry.Visible = false;
                                            this.smMeterial.Visible = true;
                                            this.smStandard.Visible = true;
                                            tsmsbSingleDoc.Visible = false;
                                            tsmsbMultiDocs.Visible = false;
                                            tsmsbProject.Visible = false;
                                            tsmsbEnquiry.Visible = false;
                                            tsmsbStandardBOM.Visible = true;
                                            tsmsbMaterialBOM.Visible = true;
                                        }
                                        else
                                        {   //Bom Root (Project/Cabinet/Standard)                            
                                            this.smSingleDocument.Visible = false;
                                            this.smMultipleDocument.Visible = false;
                                            this.smProject.Visible = false;
                                            this.smEnquiry.Visible = false;
                                            this.smMeterial.Visible = true;
                                            this.smStandard.Visible = true;
                                            tsmsbSingleDoc.Visible = false;
                                            tsmsbMultiDocs.Visible = false;
                                            tsmsbProject.Visible = false;
                                            tsmsbEnquiry.Visible = false;
                                            tsmsbStandardBOM.Visible = true;
                                            tsmsbMaterialBOM.Visible = true;
                                        }

                                        break;
                                    case 13:
                                        this.smSingleDocument.Visible = false;
                                        this.smMultipleDocument.Visible = false;
                                        this.smProject.Visible = false;
                                        this.smEnquiry.Visible = false;
                                        this.smMeterial.Visible = false;
                                        this.smStandard.Visible = false;
                                        tsmsbSingleDoc.Visible = false;
                                        tsmsbMultiDocs.Visible = false;
                                        tsmsbProject.Visible = false;
                                        tsmsbEnquiry.Visible = false;
                                        tsmsbStandardBOM.Visible = false;
                                        tsmsbMaterialBOM.Visible = false;
                                        break;
                                    case 16:
                                        this.smSingleDocument.Visible = false;
                                        this.smMultipleDocument.Visible = false;
                                        this.smProject.Visible = false;
                                        this.smEnquiry.Visible = false;
                                        this.smMeterial.Visible = false;
                                        this.smStandard.Visible = false;
                                        tsmsbSingleDoc.Visible = false;
                                        tsmsbMultiDocs.Visible = false;
                                        tsmsbProject.Visible = false;
                                        tsmsbEnquiry.Visible = false;
                                        tsmsbStandardBOM.Visible = false;
                                        tsmsbMaterialBOM.Visible = false;
                                        break;
                                    case 30:
                                        this.smSingleDocument.Visible = false;
                                        this.smMultipleDocument.Visible = false;
                                        this.smProject.Visible = false;
                                        this.smEnquiry.Visible = false;
                                        this.smMeterial.Visible = false;
                                        this.smStandard.Visible = false;
                                        tsmsbSingleDoc.Visible = false;
                                        tsmsbMultiDocs.Visible = false;
                                        tsmsbProject.Visible = false;
                                        tsmsbEnquiry.Visible = false;
                                        tsmsbStandardBOM.Visible = false;
                                        tsmsbMaterialBOM.Visible = false;
                                        break;
                                    // Any other image index keeps the all-hidden layout set at the
                                    // start of the criteria-holder case.
                                    default:
                                        break;
                                }
                            }
                            catch (Exception ex)
                            {
                                // Returning here skips the recycle-bin check, setContextMenu and
                                // the back/forward updates, but the finally block still resets its
                                // flags.
                                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                return;
                            }
                            break;
                        default:
                            // Only the tsmsb items are set here; the sm items keep whatever
                            // visibility the previous node left them with.
                            tsmsbSingleDoc.Visible = true;
                            tsmsbMultiDocs.Visible = true;
                            tsmsbProject.Visible = false;
                            tsmsbEnquiry.Visible = false;
                            tsmsbStandardBOM.Visible = false;
                            tsmsbMaterialBOM.Visible = false;
                            Int32.TryParse(this.xtlExplorer.Selection[0]["GENO_KEY"].ToString(), out iCurrentObjectKey);
                            if (iCurrentObjectKey != iPreviousObjectKey)
                            {
                                SaveBrowseHistory();
                            }
                            break;
                    }
                    // The key-based recycle-bin check also catches recycle-bin nodes whose object
                    // type is not 6, and it disables both search and new items.
                    if (IsRecycleBinType(iMyGeno_Key))
                    {
                        tsmSearchItems.Enabled = false;
                        tsmsbNewItems.Enabled = false;
                    }
                    else if (iObjectType != 6) //Recycle bin
                        tsmsbNewItems.Enabled = true;
                }
                catch (Exception ex)
                {
                    // Any failure in the switch is reported and ends the handler before the
                    // context menu and history buttons are updated.
                    MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }

                // Runs only when the inner block finished without an exception.
                setContextMenu();

                // Back is enabled whenever the position is past the first history entry.
                if (iCurrentSlNo > 1)
                    tsBack.Enabled = true;
                // Forward is only ever disabled here, never enabled. For example, position 4 with
                // last entry 4 disables it, and a history of one entry disables it too.
                if (iCurrentSlNo == iLastSlNo || iLastSlNo == 1)
                {
                    tsForeward.Enabled = false;
                }
                // Runs after the enabling above and can override it. Back is disabled at the first
                // entry, or at level -2 with no explicit go-to-folder when the history holds at
                // most one entry.
                if (iCurrentSlNo == 1 || (iLevelNumber == -2 && (!IsGotoFolderExplicit) && !(iLastSlNo > 1)))
                {
                    tsBack.Enabled = false;
                }
                #endregion
            }
            catch
            {
            }
            #endregion
            finally
            {
                // Reset on every exit so the next load of documents is allowed and no folder
                // criteria id carries over.
                bCallLoadDocuments = true;
                iPFCriteriaID = 0;
            }
        }

       
        /// <summary>
        /// For spliting the criteria into Table,Column,Values
        /// </summary>
        /// <param name="vsIN"></param>
        /// <param name="iPFObjectType"></param>
        /// <param name="oDsPFProperties2Inherit"></param>
        /// <param name="sErr_GetITSplit"></param>
        /// <returns></returns>
        public int GetItSplit(string vsIN, int iPFObjectType, ref DataSet oDsPFProperties2Inherit, ref string sErr_GetITSplit)
        {
            // Returns 1 once parsing ran, even if the inner scan stopped early on an exception,
            // and -1 only when setup failed. Either way the table of parsed rows is attached to
            // oDsPFProperties2Inherit in the finally block.
            int iRet = -1;
            int iPos = 0;
            int iPosNextOne = 0;
            int iPosNextAnd = 0;
            string[] squeryStringSplitter = null;
            string sPre = string.Empty;
            // The end delimiter for unquoted values and In-lists; the search for it ignores case.
            string a_Andis = " And";
            // The end delimiter for a quoted value: the closing quote followed by " And".
            string sColumns = "' And";
            string sAlis = string.Empty;
            string sCom = string.Empty;
            string sKey = string.Empty;
            DataRow drGetItSplit = null;
            DataRow[] drArrGetItRow = null;
            DataTable dtSplitDS = null;
            // Holds every alias already seen, across all prefixes, so a repeated alias can be
            // detected and its row removed.
            List<string> lstKeys = null;
            List<string> lstdublicatKeys = null;
            try
            {
                // The caller's DataSet is replaced by a new one, so anything it held before is not
                // kept.
                oDsPFProperties2Inherit = new DataSet();
                dtSplitDS = new DataTable();
                dtSplitDS.Columns.Add("TABLE_PREFIX", typeof(string));
                dtSplitDS.Columns.Add("PROPERTY_FIELD_NAME", typeof(string));
                dtSplitDS.Columns.Add("PROPERTY_COLUMN_NAME", typeof(string));
                dtSplitDS.Columns.Add("PROPERTY_VALUE", typeof(string));
                // 0 marks an equality predicate and 1 marks an In-list predicate.
                dtSplitDS.Columns.Add("IN", typeof(int));
                lstKeys = new List<string>();
                lstdublicatKeys = new List<string>();
                //Replace ''-->'
                vsIN = vsIN.Replace("''", "'");      //'(Document_Info.Doc_Status_Name=''Open'') and  (Document_Info.Doc_Status_Name=''closed'')'
                #region IfObjectType of Document
                if (iPFObjectType == 0) //Document
                {
                    // This exact pair, with two spaces before the second DOC_INFO, becomes a
                    // single equality so the parser reads it as DOC_STATUS with value 1.
                    if (vsIN.Contains("(DOC_INFO.DOC_STATUS=3 or  DOC_INFO.DOC_STATUS=1)"))
                    {
                        vsIN = vsIN.Replace("(DOC_INFO.DOC_STATUS=3 or  DOC_INFO.DOC_STATUS=1)", "DOC_INFO.DOC_STATUS = 1 ");
                    }
                    //example 
                    //vsIN = {(Document_Info.Doc_Status_Name='Open') and (Document_Info.Doc_Status_Name='closed') And Customer.q17='500'}
                    squeryStringSplitter = new string[] { "G.", "DOC_INFO.", "CUSTOM_OBJECT_CHAR_DETAILS.", "DOC_CORRESPONDENCE.", "OM.", "WTM.", "ORIGIN." };
                }
                #endregion
                #region IfObjectType of Activity
                else if (iPFObjectType == 1)//Activity
                {
                    //Convert --  G2.Genealogy_String   --- G2.Task_Genealogy_String
                    //Convert --  G3.Genealogy_String   --- G3.DOC_GENEALOGY_STRING
                    if (vsIN.Contains("G2.GENEALOGY_STRING"))
                    {
                        vsIN = vsIN.Replace("G2.GENEALOGY_STRING", "G2.TASK_GENEALOGY_STRING");
                    }
                    if (vsIN.Contains("G3.GENEALOGY_STRING"))
                    {
                        vsIN = vsIN.Replace("G3.GENEALOGY_STRING", "G3.DOC_GENEALOGY_STRING");
                    }
                    // Any object type other than 0 or 1 leaves the prefix list null, so no rows
                    // are parsed and the method still returns 1.
                    squeryStringSplitter = new string[] { "G2.", "G3.", "CUSTOM_OBJECT_CHAR_DETAILS.", "OM.", "WD.", "WH.", "PGM.", "OAC.", "WTM." };//if tables list is empty calling GetITSplit from PF it breaks doe null there.
                }
                #endregion

                if (squeryStringSplitter != null)
                {
                    try
                    {
                        for (int icount = 0; icount < squeryStringSplitter.Length; icount++)
                        {
                            sPre = squeryStringSplitter[icount];
                            iPos = 0;
                            iPosNextOne = 0;
                            iPosNextAnd = 0;
                            // The loop ends when IndexOf returns -1. Each pass moves iPos to the
                            // delimiter after the predicate it just parsed.
                            while (iPos >= 0)
                            {
                                // IndexOf with a string and a start index is case-sensitive and
                                // culture-aware, so a prefix in different case is not found.
                                iPos = vsIN.IndexOf(sPre, iPos);
                                if (iPos >= 0)  //2nd while loop starts from here
                                {
                                    // The alias ends at the first space after the prefix; the code
                                    // expects "ALIAS = value" or "ALIAS In ..." with that spacing.
                                    iPosNextOne = vsIN.IndexOf(" ", iPos + sPre.Length, StringComparison.CurrentCultureIgnoreCase);
                                    //G3.Doc_Number='500 f'                          
                                    if (vsIN.Substring(iPosNextOne + 1, 1) == "=")
                                    { //( Project.Project_Number='500') 
                                        // "= " puts the value's first character three past the
                                        // space. A non-quote there means an unquoted value, for
                                        // example DOC_INFO.DOC_STATUS = 1 And ...
                                        if (vsIN.Substring(iPosNextOne + 3, 1) != "'")
                                        {//( Project.Project_Number=500) 
                                            iPosNextAnd = vsIN.IndexOf(a_Andis, iPosNextOne + 3, StringComparison.CurrentCultureIgnoreCase);
                                            // With no later " And" the value runs to the end of
                                            // the string.
                                            if (iPosNextAnd < 0) iPosNextAnd = vsIN.Length;
                                            sAlis = vsIN.Substring(iPos, iPosNextOne - iPos);
                                            // In DOC_INFO.DOC_STATUS = 1 And X the space is at 19,
                                            // " And" at 23, and the value is Substring(22, 1),
                                            // which is "1".
                                            sCom = vsIN.Substring(iPosNextOne + 3, iPosNextAnd - (iPosNextOne + 3));//changed from 4 to 3 because of query in DSA:DOCUMENTMASTER
                                        }
                                        else
                                        {//( Project.Project_Number='500') 
                                            // ORIGIN predicates end in "')" followed by two or
                                            // three spaces and And, so they are searched with
                                            // those exact patterns.
                                            if (sPre == "ORIGIN.")
                                            {
                                                //Origin.Origin_Name IN (''CUSTOMER'') )    And (Document_Info.EversionTwoSourceDoc=1)
                                                //Origin.Origin_Name IN (''CUSTOMER'') )   And (Document_Info.EversionTwoSourceDoc=1)
                                                iPosNextAnd = vsIN.IndexOf("')  And", iPosNextOne + 4, StringComparison.CurrentCultureIgnoreCase);
                                                if (iPosNextAnd < 0)
                                                {
                                                    iPosNextAnd = vsIN.IndexOf("')   And", iPosNextOne + 4, StringComparison.CurrentCultureIgnoreCase);
                                                }
                                            }
                                            else
                                                iPosNextAnd = vsIN.IndexOf(sColumns, iPosNextOne + 4, StringComparison.CurrentCultureIgnoreCase);
                                            // Falls back to a quote, a closing parenthesis and "
                                            // And" when the plain "' And" is not found.
                                            if (iPosNextAnd < 0)
                                            {
                                                //G2.Genealogy_String='04-001' 
                                                iPosNextAnd = vsIN.IndexOf("') And", iPosNextOne + 4, StringComparison.CurrentCultureIgnoreCase);
                                            }
                                            // With no delimiter the value is cut one short of the
                                            // end to drop the final quote. For G2.NAME = 'ab' the
                                            // length is 14, the end is 13, and the value is
                                            // Substring(11, 2), which is "ab".
                                            if (iPosNextAnd < 0) iPosNextAnd = vsIN.Length - 1;
                                            sAlis = vsIN.Substring(iPos, iPosNextOne - iPos);
                                            // ORIGIN.ORIGIN_NAME at the end of the string drops
                                            // one more character. In ORIGIN.ORIGIN_NAME = 'CUST')
                                            // the end is 27 and the value is Substring(22, 4),
                                            // which is "CUST", without the trailing quote.
                                            if (sAlis == "ORIGIN.ORIGIN_NAME")
                                            {
                                                if (iPosNextAnd != (vsIN.Length - 1))
                                                    sCom = vsIN.Substring(iPosNextOne + 4, iPosNextAnd - (iPosNextOne + 4));
                                                else
                                                    sCom = vsIN.Substring(iPosNextOne + 4, iPosNextAnd - (iPosNextOne + 5));
                                            }
                                            else
                                                sCom = vsIN.Substring(iPosNextOne + 4, iPosNextAnd - (iPosNextOne + 4));
                                        }
                                        // The column name is the alias without its prefix, for
                                        // example DOC_STATUS from DOC_INFO.DOC_STATUS.
                                        sKey = vsIN.Substring(iPos + sPre.Length, iPosNextOne - iPos - sPre.Length);//Ex:Document_Info.Doc_Number
                                        // The next prefix search resumes at the delimiter, past
                                        // the value just read.
                                        iPos = iPosNextAnd;
                                        // To use While loop condition --to check duplication of columns
                                        if (lstKeys.Contains(sAlis))
                                        {
                                            #region T/C/V For to get Old T/C/V Data
                                            // A repeated alias removes the row it already added. A
                                            // column that appears twice therefore yields no row at
                                            // all, and a third occurrence finds nothing left to
                                            // delete.
                                            lstdublicatKeys.Add(sAlis);
                                            drArrGetItRow = dtSplitDS.Select("PROPERTY_FIELD_NAME = '" + sAlis + "' and TABLE_PREFIX ='" + sPre + "'");
                                            if (drArrGetItRow != null && drArrGetItRow.Length > 0)
                                            {
                                                drArrGetItRow[0].Delete();
                                                // AcceptChanges finalises the deletion, so the row
                                                // is removed from the table that is handed back.
                                                dtSplitDS.AcceptChanges();
                                            }
                                            #endregion
                                        }
                                        else
                                        {
                                            #region T/C/V # For Curr
                                            // The first occurrence of an alias adds a row with IN
                                            // 0.
                                            lstKeys.Add(sAlis);
                                            drGetItSplit = dtSplitDS.NewRow();
                                            drGetItSplit["TABLE_PREFIX"] = sPre;  //Doc_Info
                                            drGetItSplit["PROPERTY_FIELD_NAME"] = sAlis;  //Document_Info.Doc_Number
                                            drGetItSplit["PROPERTY_COLUMN_NAME"] = sKey;  //doc_number
                                            drGetItSplit["PROPERTY_VALUE"] = sCom;
                                            drGetItSplit["IN"] = 0;
                                            dtSplitDS.Rows.Add(drGetItSplit);
                                            #endregion
                                        }
                                    }
                                    else if (vsIN.Substring(iPosNextOne + 1, 2) == "In")
                                    {//( Project.Project_Type_Name In ('InternalHardware'))
                                        // "In" is compared case-sensitively, so an upper-case IN
                                        // goes to the final else and is skipped. A space before
                                        // the parenthesis selects the "In ('...')" form.
                                        if (vsIN.Substring(iPosNextOne + 3, 2) == " (")
                                        {//IN (XYZ,LMN,PQR)
                                         //(Document_Info.Doc_Type_Name In ('Engineering Database','ABC','PQR') 
                                            iPosNextAnd = vsIN.IndexOf(a_Andis, iPosNextOne + 3, StringComparison.CurrentCultureIgnoreCase);
                                            if (iPosNextAnd < 0) iPosNextAnd = vsIN.Length;
                                            sAlis = vsIN.Substring(iPos, iPosNextOne - iPos);//Ex: Document_Info.Doc_Type_Name
                                            // The offset works out to the opening quote, five past
                                            // the space, when the alias first occurs here. The
                                            // check asks whether the text from there to the last
                                            // "')" contains " And ", which means more predicates
                                            // follow.
                                            if (vsIN.Substring(vsIN.IndexOf(sAlis + " ") - 1 + sAlis.Length + ("" + " In " + "('").Length, vsIN.LastIndexOf("')") - (vsIN.IndexOf(sAlis + " ") - 1 + sAlis.Length + ("" + "In " + "('").Length + 1)).Contains(" And "))
                                            {//( Project.Project_Type_Name In('InternalHardware ev')  And Document_Info.Doc_Type_Name In ('Engineering Database','ABC','PQR')
                                                // With more predicates following, the value runs
                                                // from just after the opening quote to the first
                                                // "')" after it, so the later predicates are not
                                                // swallowed.
                                                sCom = vsIN.Substring(vsIN.IndexOf(sAlis + " ") - 1 + sAlis.Length + ("" + " In " + "('").Length + 1, vsIN.IndexOf("')", vsIN.IndexOf(sAlis + " ") - 1 + sAlis.Length + ("" + " In " + "('").Length) - (vsIN.IndexOf(sAlis + " ") - 1 + sAlis.Length + ("" + "In " + "('").Length + 2));

                                            }
                                            else
                                            {//(Document_Info.Doc_Type_Name In ('Engineering Database','ABC','PQR') 
                                                // Otherwise the value runs to the last "')". For
                                                // DOC_INFO.T In ('A','B') that is Substring(16, 5),
                                                // which is "A','B", so the items keep their inner
                                                // quotes and commas.
                                                sCom = vsIN.Substring(vsIN.IndexOf(sAlis + " ") - 1 + sAlis.Length + ("" + " In " + "('").Length + 1, vsIN.LastIndexOf("')") - (vsIN.IndexOf(sAlis + " ") - 1 + sAlis.Length + ("" + "In " + "('").Length + 2));
                                            }


                                        }
                                        else if (vsIN.Substring(iPosNextOne + 3, 1) != "(")
                                        {
                                            iPosNextAnd = vsIN.IndexOf(a_Andis, iPosNextOne + 3, StringComparison.CurrentCultureIgnoreCase);
                                            if (iPosNextAnd < 0) iPosNextAnd = vsIN.Length;
                                            sAlis = vsIN.Substring(iPos, iPosNextOne - iPos);//Ex: Document_Info.Doc_Type_Name
                                            // The value starts six past the space and runs to the
                                            // last "')" in the string.
                                            sCom = vsIN.Substring(vsIN.IndexOf(sAlis) + sAlis.Length + ("" + " In " + "('").Length, vsIN.LastIndexOf("')") - (vsIN.IndexOf(sAlis) + sAlis.Length + ("" + "In " + "('").Length + 1));
                                        }
                                        else
                                        {//( Project.Project_Type_Name In('InternalHardware ev')
                                            iPosNextAnd = vsIN.IndexOf(a_Andis, iPosNextOne + 3, StringComparison.CurrentCultureIgnoreCase);
                                            if (iPosNextAnd < 0) iPosNextAnd = vsIN.Length;
                                            sAlis = vsIN.Substring(iPos, iPosNextOne - iPos);
                                            // For the "In('...')" form the value starts five past
                                            // the space, just after the quote, and ends at the
                                            // next "')".
                                            sCom = vsIN.Substring(iPosNextOne + 5, vsIN.IndexOf("')", iPosNextOne + 5) - (iPosNextOne + 5));
                                        }

                                        // Key extraction and the duplicate handling below work as
                                        // in the equality branch.
                                        sKey = vsIN.Substring(iPos + sPre.Length, iPosNextOne - iPos - sPre.Length);//Ex:Document_Info.Doc_Number
                                        iPos = iPosNextAnd;
                                        // To use While loop condition --to check duplication of columns
                                        if (lstKeys.Contains(sAlis))
                                        {
                                            #region T/C/V For to get Old T/C/V Data
                                            lstdublicatKeys.Add(sAlis);
                                            drArrGetItRow = dtSplitDS.Select("PROPERTY_FIELD_NAME = '" + sAlis + "' and TABLE_PREFIX ='" + sPre + "'");
                                            if (drArrGetItRow != null && drArrGetItRow.Length > 0)
                                            {
                                                drArrGetItRow[0].Delete();
                                                dtSplitDS.AcceptChanges();
                                            }
                                            #endregion
                                        }
                                        else
                                        {
                                            #region T/C/V # For Curr
                                            lstKeys.Add(sAlis);
                                            drGetItSplit = dtSplitDS.NewRow();
                                            drGetItSplit["TABLE_PREFIX"] = sPre;  //Doc_Info
                                            drGetItSplit["PROPERTY_FIELD_NAME"] = sAlis;  //Document_Info.Doc_Number
                                            drGetItSplit["PROPERTY_COLUMN_NAME"] = sKey;  //doc_number
                                            drGetItSplit["PROPERTY_VALUE"] = sCom;
                                            // In-list rows are flagged with IN 1.
                                            drGetItSplit["IN"] = 1;
                                            dtSplitDS.Rows.Add(drGetItSplit);
                                            #endregion
                                        }
                                    }
                                    else//("where (Activity.Exp_Sh <= ''DD/MM/YYYY'' And Document_Info.Is_Critical_Yn=1)"
                                    {
                                        // Other operators, such as <=, are not recorded; the
                                        // search resumes at the space after the alias.
                                        iPos = iPosNextOne;
                                    }
                                }
                            }
                        }
                    }
                    catch
                    { }
                }
                // Reached even when the inner catch stopped the scan, so the caller gets 1 with
                // only the rows parsed before the failure.
                iRet = 1;
            }
            catch (Exception ex)
            {
                iRet = -1;
                // On failure the message goes back through the ref string, and the error is also
                // logged.
                sErr_GetITSplit = ex.Message;
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "GetItSplit", "FrameworkTools", "Framework");
                }
                catch
                { }
            }
            finally
            {
                squeryStringSplitter = null;
                lstKeys = null;
                lstdublicatKeys = null;

                drArrGetItRow = null;
                try
                {
                    // The table is attached in the finally block, so the caller receives it,
                    // possibly partly filled or empty, on both success and failure.
                    oDsPFProperties2Inherit.Tables.Add(dtSplitDS);
                    oDsPFProperties2Inherit.AcceptChanges();
                }
                catch
                { }
                dtSplitDS = null;
            }
            return iRet;
        }



        /// <summary>
        /// Returns true only when the folder's SYS_CRITERIA_ID is 1, 2, 3 or 5. A missing row, an
        /// unparsable id, a failed query or any exception gives false.
        /// </summary>
        private bool IsCustomCriteriaCorrespondencePF(int iGeno_key) //For PFs 
        {
            int iData = -1; //return value
            bool bRetVal = false;
            try
            {
                string[] sQuery = new string[1];
                string sErrDesc = string.Empty;
                DataSet oTempDataset = new DataSet();
                // The folder is matched by FOLDER_ID equal to the tree's GENO_KEY.
                sQuery[0] = "*,SELECT SYS_CRITERIA_ID CRITERIA_ID FROM PERSONAL_FOLDER WHERE FOLDER_ID=" + iGeno_key;
                // A GetData result of zero or less is turned into an exception, which the catch
                // maps to false.
                if (oTools.GetData(oTools.Native, sQuery, ref oTempDataset, ref sErrDesc) <= 0)
                    throw (new System.Exception(sErrDesc));

                if (oTempDataset != null && oTempDataset.Tables.Count > 0 && oTempDataset.Tables[0].Rows.Count > 0)
                {
                    // Only the first row is used; an unparsable value becomes 0, which gives
                    // false.
                    Int32.TryParse(oTempDataset.Tables[0].Rows[0]["CRITERIA_ID"].ToString(), out iData);
                }
                // For example, an id of 2 gives true and an id of 4 gives false.
                if (iData == 1 || iData == 2 || iData == 3 || iData == 5)
                {
                    bRetVal = true;
                }
            }
            catch
            {
                bRetVal = false;
            }
            return bRetVal;
        }
        #endregion

        private void tsmFastTrack_CheckStateChanged(object sender, EventArgs e)
        {

        }

    }
}
