namespace WelleRa
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using DevExpress.LookAndFeel;
    using DevExpress.Utils;
    using DevExpress.Utils.Drawing;
    using DevExpress.XtraBars;
    using DevExpress.XtraEditors;
    using DevExpress.XtraEditors.Controls;
    using DevExpress.XtraGrid;
    using DevExpress.XtraGrid.Columns;
    using DevExpress.XtraGrid.Views.Grid;
    using DevExpress.XtraGrid.Views.Grid.ViewInfo;
    using DevExpress.XtraNavBar;
    using DevExpress.XtraTreeList;
    using DevExpress.XtraTreeList.Columns;
    using DevExpress.XtraTreeList.StyleFormatConditions;
    using DevExpress.XtraWizard;
    using Lassalle.Flow;
    using Masters;
    using MultiThreadControl;
    using Nucleus_GateWay;
    using Shared;
    using SpreadsheetGear;
    using System.Collections.Generic;
    using WrenchBlog;
    using WrenchDrive;
    using WWorkflow;
    using WelleRa.Properties;

    public partial class frmWrenchExplorer : System.Windows.Forms.Form, Shared.IExplorer
    {
        private void InitializeComponentPart2()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmWrenchExplorer));
            this.tsmBlkCComment.Name = "tsmBlkCComment";
            resources.ApplyResources(this.tsmBlkCComment, "tsmBlkCComment");
            this.tsmBlkCComment.Click += new System.EventHandler(this.tsmBlkCComment_Click);
            // 
            // tsmUpdateAppStatusCode
            //
            this.tsmUpdateAppStatusCode.Name = "tsmUpdateAppStatusCode";
            resources.ApplyResources(this.tsmUpdateAppStatusCode, "tsmUpdateAppStatusCode");
            this.tsmUpdateAppStatusCode.Click += new System.EventHandler(this.tsmUpdateAppStatusCode_Click);
            // 
            // tsmUpdateIntResponse
            //  
            this.tsmUpdateIntResponse.Name = "tsmUpdateIntResponse";
            resources.ApplyResources(this.tsmUpdateIntResponse, "tsmUpdateIntResponse");
            this.tsmUpdateIntResponse.Click += new System.EventHandler(this.tsmUpdateIntResponse_Click);
            // 
            // tsmOpenCheckoutFile
            // 
            this.tsmOpenCheckoutFile.Name = "tsmOpenCheckoutFile";
            resources.ApplyResources(this.tsmOpenCheckoutFile, "tsmOpenCheckoutFile");
            this.tsmOpenCheckoutFile.Click += new System.EventHandler(this.tsmOpenCheckoutFile_Click);         
            // 
            // tssSep1
            //
            this.tssSep1.Name = "tssSep1";
            resources.ApplyResources(this.tssSep1, "tssSep1");
            // 
            // tssSep2
            // 
            this.tssSep2.Name = "tssSep2";
            resources.ApplyResources(this.tssSep2, "tssSep2");
            // 
            // tssSep3
            //
            this.tssSep3.Name = "tssSep3";
            resources.ApplyResources(this.tssSep3, "tssSep3");
            // 
            // tssSep4
            //
            this.tssSep4.Name = "tssSep4";
            resources.ApplyResources(this.tssSep4, "tssSep4");
            // 
            // tssSep6
            // 
            this.tssSep6.Name = "tssSep6";
            resources.ApplyResources(this.tssSep6, "tssSep6");
            // 
            // tsmViewBOM
            // 
            this.tsmViewBOM.Name = "tsmViewBOM";
            resources.ApplyResources(this.tsmViewBOM, "tsmViewBOM");
            this.tsmViewBOM.Click += new System.EventHandler(this.tsmViewBOM_Click);
            // 
            // tsmViewBOMProperties
            // 
            this.tsmViewBOMProperties.Name = "tsmViewBOMProperties";
            resources.ApplyResources(this.tsmViewBOMProperties, "tsmViewBOMProperties");
            this.tsmViewBOMProperties.Click += new System.EventHandler(this.tsmViewBOMProperties_Click);
            // 
            // tsmViewBOMItemDetails
            // 
            this.tsmViewBOMItemDetails.Name = "tsmViewBOMItemDetails";
            resources.ApplyResources(this.tsmViewBOMItemDetails, "tsmViewBOMItemDetails");
            this.tsmViewBOMItemDetails.Click += new System.EventHandler(this.tsmViewBOMItemDetails_Click);
            // 
            // tsmBOMComparison
            // 
            this.tsmBOMComparison.Name = "tsmBOMComparison";
            resources.ApplyResources(this.tsmBOMComparison, "tsmBOMComparison");
            this.tsmBOMComparison.Click += new System.EventHandler(this.tsmBOMComparison_Click);
            // 
            // tsmPartProperties
            // 
            this.tsmPartProperties.Name = "tsmPartProperties";
            resources.ApplyResources(this.tsmPartProperties, "tsmPartProperties");
            this.tsmPartProperties.Click += new System.EventHandler(this.tsmPartProperties_Click);
            // 
            // tsmNew
            // 
            this.tsmNew.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmnewProject,
            this.tsmnewEnquiry,
            this.tsmiStdBOM,
            this.tsmiMaterialBOM});
            this.tsmNew.Name = "tsmNew";
            resources.ApplyResources(this.tsmNew, "tsmNew");
            this.tsmNew.Click += new System.EventHandler(this.tsmNew_Click);
            // 
            // tsmnewProject
            // 
            this.tsmnewProject.Name = "tsmnewProject";
            resources.ApplyResources(this.tsmnewProject, "tsmnewProject");
            this.tsmnewProject.Click += new System.EventHandler(this.newEnquiryToolStripMenuItem_Click);
            // 
            // tsmnewEnquiry
            //
            this.tsmnewEnquiry.Name = "tsmnewEnquiry";
            resources.ApplyResources(this.tsmnewEnquiry, "tsmnewEnquiry");
            this.tsmnewEnquiry.Click += new System.EventHandler(this.newEnquiryToolStripMenuItem1_Click);                        
            // 
            // tsmiStdBOM
            // 
            this.tsmiStdBOM.Name = "tsmiStdBOM";
            resources.ApplyResources(this.tsmiStdBOM, "tsmiStdBOM");
            this.tsmiStdBOM.Click += new System.EventHandler(this.tsmiStdBOM_Click);
            // 
            // tsmiMaterialBOM
            // 
            this.tsmiMaterialBOM.Name = "tsmiMaterialBOM";
            resources.ApplyResources(this.tsmiMaterialBOM, "tsmiMaterialBOM");
            this.tsmiMaterialBOM.Click += new System.EventHandler(this.tsmiMaterialBOM_Click);            
            // 
            // tsmOpenDetails
            // 
            this.tsmOpenDetails.Name = "tsmOpenDetails";
            resources.ApplyResources(this.tsmOpenDetails, "tsmOpenDetails");
            this.tsmOpenDetails.Click += new System.EventHandler(this.tsmOpenDetails_Click);
            // 
            // tsmOpenReport
            //
            this.tsmOpenReport.Name = "tsmOpenReport";
            resources.ApplyResources(this.tsmOpenReport, "tsmOpenReport");
            this.tsmOpenReport.Click += new System.EventHandler(this.tsmOpenReport_Click);                       
            // 
            // tsmOpenWithReport
            //
            this.tsmOpenWithReport.Name = "tsmOpenWithReport";
            resources.ApplyResources(this.tsmOpenWithReport, "tsmOpenWithReport");
            this.tsmOpenWithReport.Click += new System.EventHandler(this.tsmOpenWithReport_Click);
            // 
            // tsmManage
            // 
            this.tsmManage.Name = "tsmManage";
            resources.ApplyResources(this.tsmManage, "tsmManage");
            this.tsmManage.Click += new System.EventHandler(this.tsmManage_Click);
            // 
            // tsmComplete
            // 
            this.tsmComplete.Name = "tsmComplete";
            resources.ApplyResources(this.tsmComplete, "tsmComplete");
            this.tsmComplete.Click += new System.EventHandler(this.tsmComplete_Click);           
            // 
            // tsmGenerateBOM
            // 
            this.tsmGenerateBOM.Name = "tsmGenerateBOM";
            resources.ApplyResources(this.tsmGenerateBOM, "tsmGenerateBOM");
            this.tsmGenerateBOM.Click += new System.EventHandler(this.tsmGenerateBOM_Click);
            // 
            // tsmOpenProject
            // 
            this.tsmOpenProject.Name = "tsmOpenProject";
            resources.ApplyResources(this.tsmOpenProject, "tsmOpenProject");
            this.tsmOpenProject.Click += new System.EventHandler(this.tsmOpenProject_Click);
            // 
            // tsmOpenEnquiry
            //
            this.tsmOpenEnquiry.Name = "tsmOpenEnquiry";
            resources.ApplyResources(this.tsmOpenEnquiry, "tsmOpenEnquiry");
            this.tsmOpenEnquiry.Click += new System.EventHandler(this.tsmOpenEnquiry_Click);           
            // 
            // tsmSearchDCR_DCN
            //
            this.tsmSearchDCR_DCN.Name = "tsmSearchDCR_DCN";
            resources.ApplyResources(this.tsmSearchDCR_DCN, "tsmSearchDCR_DCN");
            this.tsmSearchDCR_DCN.Click += new System.EventHandler(this.tsmSearchDCR_DCN_Click);

            // 
            //Arrange Icons
            // 
            this.tsmArrangeIcons.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmArrangeByName,
            this.tsmArrangeByModified});
            this.tsmArrangeIcons.Name = "tsmArrangeIcons";
            resources.ApplyResources(this.tsmArrangeIcons, "tsmArrangeIcons");
            // 
            // tsmArrangeByName
            // 
            this.tsmArrangeByName.Checked = true;
            this.tsmArrangeByName.CheckState = System.Windows.Forms.CheckState.Indeterminate;
            this.tsmArrangeByName.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsmArrangeByName.Name = "tsmArrangeByName";
            resources.ApplyResources(this.tsmArrangeByName, "tsmArrangeByName");
            this.tsmArrangeByName.Click += new System.EventHandler(this.tsmArrangeByName_Click);
            // 
            // tsmArrangeByModified
            // 
            this.tsmArrangeByModified.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsmArrangeByModified.Name = "tsmArrangeByModified";
            resources.ApplyResources(this.tsmArrangeByModified, "tsmArrangeByModified");
            this.tsmArrangeByModified.Click += new System.EventHandler(this.tsmArrangeByModified_Click);
            // 
            // tsmDeleteShortcut
            //
            this.tsmDeleteShortcut.Name = "tsmDeleteShortcut";
            resources.ApplyResources(this.tsmDeleteShortcut, "tsmDeleteShortcut");
            this.tsmDeleteShortcut.Click += new System.EventHandler(this.tsmDeleteShortcut_Click);
            // 
            // tsmRoute
            //
            this.tsmRoute.Name = "tsmRoute";
            resources.ApplyResources(this.tsmRoute, "tsmRoute");
            this.tsmRoute.Click += new System.EventHandler(this.tsmRoute_Click);
            // 
            // tsmShowWrokflow
            //
            this.tsmShowWrokflow.Name = "tsmShowWrokflow";
            resources.ApplyResources(this.tsmShowWrokflow, "tsmShowWrokflow");
            this.tsmShowWrokflow.Click += new System.EventHandler(this.tsmShowWrokflow_Click);
                        
            // 
            // tsmTransCreateFrom
            //
            this.tsmTransCreateFrom.Name = "tsmTransCreateFrom";
            resources.ApplyResources(this.tsmTransCreateFrom, "tsmTransCreateFrom");
            this.tsmTransCreateFrom.Click += new System.EventHandler(this.tsmTransCreateFrom_Click);
            // 
            // tsmSearchTrans
            //
            this.tsmSearchTrans.Name = "tsmSearchTrans";
            resources.ApplyResources(this.tsmSearchTrans, "tsmSearchTrans");
            this.tsmSearchTrans.Click += new System.EventHandler(this.tsmSearchTrans_Click);           
            // 
            // tsmWorkflowOptions
            // 
            this.tsmWorkflowOptions.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmShowWorkflow,
            this.tsmFlushWorkflow,
            this.tsmReAssignTask});
            this.tsmWorkflowOptions.Name = "tsmWorkflowOptions";
            resources.ApplyResources(this.tsmWorkflowOptions, "tsmWorkflowOptions");
            // 
            // tsmShowWorkflow
            // 
            this.tsmShowWorkflow.Name = "tsmShowWorkflow";
            resources.ApplyResources(this.tsmShowWorkflow, "tsmShowWorkflow");
            this.tsmShowWorkflow.Click += new System.EventHandler(this.tsmShowWorkflow_Click);
            // 
            // tsmFlushWorkflow
            // 
            this.tsmFlushWorkflow.Name = "tsmFlushWorkflow";
            resources.ApplyResources(this.tsmFlushWorkflow, "tsmFlushWorkflow");
            this.tsmFlushWorkflow.Click += new System.EventHandler(this.tsmFlushWorkflow_Click);
            // 
            // tsmReAssignTask
            // 
            this.tsmReAssignTask.Name = "tsmReAssignTask";
            resources.ApplyResources(this.tsmReAssignTask, "tsmReAssignTask");
            this.tsmReAssignTask.Click += new System.EventHandler(this.tsmReAssignTask_Click);
            
            // 
            // ImageList_16
            // 
            this.imgImages16.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgImages16.ImageStream")));
            this.imgImages16.TransparentColor = System.Drawing.Color.Transparent;
            this.imgImages16.Images.SetKeyName(0, "32Wrench.ico");
            this.imgImages16.Images.SetKeyName(1, "icon2.ico");
            this.imgImages16.Images.SetKeyName(2, "tasks-icon 16.png");
            this.imgImages16.Images.SetKeyName(3, "part-16x16.png");
            this.imgImages16.Images.SetKeyName(4, "CR16x16.png");
            this.imgImages16.Images.SetKeyName(5, "CN-16x16.png");
            this.imgImages16.Images.SetKeyName(6, "Projects.ico");
            this.imgImages16.Images.SetKeyName(7, "WBS.ico");
            this.imgImages16.Images.SetKeyName(8, "BOM.ico");
            this.imgImages16.Images.SetKeyName(9, "Product Structure.ico");
            this.imgImages16.Images.SetKeyName(10, "MOM.ico");
            this.imgImages16.Images.SetKeyName(11, "Open.ico");
            this.imgImages16.Images.SetKeyName(12, "close.ico");
            this.imgImages16.Images.SetKeyName(13, "Configuration settingsl.ico");
            this.imgImages16.Images.SetKeyName(14, "Transmittal-icon16x16.png");
            this.imgImages16.Images.SetKeyName(15, "mail.ico");
            this.imgImages16.Images.SetKeyName(16, "Reminders.ico");
            this.imgImages16.Images.SetKeyName(17, "Custom report-16x16.png");
            this.imgImages16.Images.SetKeyName(18, "Stickies-16x16.png");
            this.imgImages16.Images.SetKeyName(19, "mydocument.gif");
            this.imgImages16.Images.SetKeyName(20, "Part.ico");
            this.imgImages16.Images.SetKeyName(21, "CN.ico");
            this.imgImages16.Images.SetKeyName(22, "PART_LINK.png");
            this.imgImages16.Images.SetKeyName(23, "Search.ico");
            this.imgImages16.Images.SetKeyName(24, "Custom report-16x16.png");
            this.imgImages16.Images.SetKeyName(25, "CR.ico");
            this.imgImages16.Images.SetKeyName(26, "PART_LINK.png");
            this.imgImages16.Images.SetKeyName(27, "FO-16.png");
            this.imgImages16.Images.SetKeyName(28, "Personal Folders-16.png");
            this.imgImages16.Images.SetKeyName(29, "Enquiry16x16.ico");
            this.imgImages16.Images.SetKeyName(30, "folder-yellow-icon16X16.png");
            this.imgImages16.Images.SetKeyName(31, "folder_files.ico");
            this.imgImages16.Images.SetKeyName(32, "CheckOut.png");
            this.imgImages16.Images.SetKeyName(33, "Attachement.png");
            this.imgImages16.Images.SetKeyName(34, "Client comments.png");
            this.imgImages16.Images.SetKeyName(35, "Comments.png");
            this.imgImages16.Images.SetKeyName(36, "Markups.png");
            this.imgImages16.Images.SetKeyName(37, "Spector.png");
            this.imgImages16.Images.SetKeyName(38, "Squad Check.png");
            this.imgImages16.Images.SetKeyName(39, "DISK042.ICO");
            this.imgImages16.Images.SetKeyName(40, "Submittal.png");
            this.imgImages16.Images.SetKeyName(41, "icons8-notification-64.png");
            this.imgImages16.Images.SetKeyName(42, "mail (1).png");
            this.imgImages16.Images.SetKeyName(43, "Correspondence.png");
            this.imgImages16.Images.SetKeyName(44, "RecycleBin.ico");
            // 
            // tlpGrid
            // 
            this.tlpGrid.Rounded = true;
            this.tlpGrid.ShowBeak = true;
            this.tlpGrid.GetActiveObjectInfo += new DevExpress.Utils.ToolTipControllerGetActiveObjectInfoEventHandler(tlpGrid_GetActiveObjectInfo);
            // 
            // tsOption
            // 
            this.tsOption.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.tsOption.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
                    this.tsBack,
                    this.tsForeward,
                    this.tsHome,                                        
                    this.lblAddress,                    
                    this.tsComboAddress,
                    this.tsbGo,
                    this.tsRefresh,
                    this.tsNew,
                    this.tsSearch,
                    this.toolStripDropDownButton2,
                    this.toolStripSeparator2,                    
                    this.tsbExport,
                    this.tsbAdvanced,
                    this.tsbHelp});
            resources.ApplyResources(this.tsOption, "tsOption");
            this.tsOption.Name = "tsOption";
            this.tsOption.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.tsOption_ItemClicked);
            // 
            // tsBack
            // 
            this.tsBack.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.tsBack, "tsBack");
            this.tsBack.Name = "tsBack";
            this.tsBack.Click += new System.EventHandler(this.tsBack_Click);
            // 
            // tsForeward
            // 
            this.tsForeward.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.tsForeward, "tsForeward");
            this.tsForeward.Name = "tsForeward";
            this.tsForeward.Click += new System.EventHandler(this.tsForeward_Click);
            // 
            // tsHome
            // 
            this.tsHome.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;            
            resources.ApplyResources(this.tsHome, "tsHome");
            this.tsHome.Name = "tsHome";
            this.tsHome.Click += new System.EventHandler(this.tsHome_Click);
            // 
            // lblAddress
            // 
            this.lblAddress.Name = "lblAddress";
            resources.ApplyResources(this.lblAddress, "lblAddress");
            // 
            // tsComboAddress
            // 
           
            this.tsComboAddress.DropDownHeight = 90;
            resources.ApplyResources(this.tsComboAddress, "tsComboAddress");
            this.tsComboAddress.Name = "tsComboAddress";
            this.tsComboAddress.DropDown += new System.EventHandler(this.tsComboAddress_DropDown);
            this.tsComboAddress.SelectedIndexChanged += new System.EventHandler(tsComboAddress_SelectedIndexChanged_1);
            this.tsComboAddress.KeyDown += new System.Windows.Forms.KeyEventHandler(tsComboAddress_KeyDown);
            this.tsComboAddress.KeyPress += new System.Windows.Forms.KeyPressEventHandler(tsComboAddress_KeyPress);
            this.tsComboAddress.KeyUp += new System.Windows.Forms.KeyEventHandler(tsComboAddress_KeyUp);
            this.tsComboAddress.Click += new System.EventHandler(tsComboAddress_Click);
            // 
            // tsbGo
            // 
            this.tsbGo.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.tsbGo, "tsbGo");
            this.tsbGo.Name = "tsbGo";
            this.tsbGo.Click += new System.EventHandler(this.tsbGo_Click);
            // 
            // tsRefresh
            // 
            this.tsRefresh.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image ;
            resources.ApplyResources(this.tsRefresh, "tsRefresh");
            this.tsRefresh.Name = "tsRefresh";
            this.tsRefresh.Click += new System.EventHandler(this.tsRefresh_Click);
            // 
            // tsNew
            //
            this.tsNew.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.smProject,
            this.smEnquiry,
            this.smSingleDocument,
            this.smMultipleDocument,            
            this.smStandard,
            this.smMeterial});
            resources.ApplyResources(this.tsNew, "tsNew");
            this.tsNew.Name = "tsNew";
            this.tsNew.Click += new System.EventHandler(this.tsNew_Click);
            // 
            // smProject
            // 
            this.smProject.Name = "smProject";
            resources.ApplyResources(this.smProject, "smProject");
            this.smProject.Click += new System.EventHandler(this.smProject_Click);
            // 
            // smEnquiry
            //            
            this.smEnquiry.Name = "smEnquiry";
            resources.ApplyResources(this.smEnquiry, "smEnquiry");
            this.smEnquiry.Click += new System.EventHandler(this.smEnquiry_Click);
            // 
            // smSingleDocument
            //             
            this.smSingleDocument.Name = "smSingleDocument";
            resources.ApplyResources(this.smSingleDocument, "smSingleDocument");
            this.smSingleDocument.Click += new System.EventHandler(this.smSingleDocument_Click);
            // 
            // smMultipleDocument
            // 
            this.smMultipleDocument.Name = "smMultipleDocument";
            resources.ApplyResources(this.smMultipleDocument, "smMultipleDocument");
            this.smMultipleDocument.Click += new System.EventHandler(this.smMultipleDocument_Click);
            // 
            // smStandard
            // 
            this.smStandard.Name = "smStandard";
            resources.ApplyResources(this.smStandard, "smStandard");
            this.smStandard.Click += new System.EventHandler(this.smStandard_Click);
            // 
            // smMeterial
            //
            this.smMeterial.Name = "smMeterial";
            resources.ApplyResources(this.smMeterial, "smMeterial");
            this.smMeterial.Click += new System.EventHandler(this.smMeterial_Click);
            // 
            // tsSearch
            // 
            this.tsSearch.Image = global::WelleRa.Properties.Resources.content_search;
            resources.ApplyResources(this.tsSearch, "tsSearch");
            this.tsSearch.Name = "tsSearch";
            this.tsSearch.Click += new System.EventHandler(this.tsSearch_Click);
            // 
            // toolStripDropDownButton2
            // 
            this.toolStripDropDownButton2.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiDetails,
            this.toolStripSeparator6,
            this.tsmiGenealogyDefaultView,
            this.toolStripSeparator3,
            this.tsmiCustomView});
            resources.ApplyResources(this.toolStripDropDownButton2, "toolStripDropDownButton2");
            this.toolStripDropDownButton2.Name = "toolStripDropDownButton2";
            this.toolStripDropDownButton2.DropDownOpening += new System.EventHandler(this.toolStripDropDownButton2_DropDownOpening);
            this.toolStripDropDownButton2.DropDownItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.toolStripDropDownButton2_DropDownItemClicked);
            this.toolStripDropDownButton2.Click += new System.EventHandler(this.toolStripDropDownButton2_Click);
            // 
            // tsmiDetails
            // 
            this.tsmiDetails.Name = "tsmiDetails";
            resources.ApplyResources(this.tsmiDetails, "tsmiDetails");
            this.tsmiDetails.Click += new System.EventHandler(this.tsmiDetails_Click);
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            resources.ApplyResources(this.toolStripSeparator6, "toolStripSeparator6");
            // 
            // tsmiGenealogyDefaultView
            // 
            this.tsmiGenealogyDefaultView.Name = "tsmiGenealogyDefaultView";
            resources.ApplyResources(this.tsmiGenealogyDefaultView, "tsmiGenealogyDefaultView");
            this.tsmiGenealogyDefaultView.Click += new System.EventHandler(this.tsmiGenealogyDefaultView_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            resources.ApplyResources(this.toolStripSeparator3, "toolStripSeparator3");
            // 
            // tsmiCustomView
            // 
            resources.ApplyResources(this.tsmiCustomView, "tsmiCustomView");
            this.tsmiCustomView.Name = "tsmiCustomView";
            this.tsmiCustomView.Click += new System.EventHandler(this.tsmiCustomView_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
            this.tsbExport.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbExport.Image = Properties.Resources.Excel_16;
            // 
            // tsbExport
            // 
            resources.ApplyResources(this.tsbExport, "tsbExport");
            this.tsbExport.Name = "tsbExport";
            this.tsbExport.Click += new System.EventHandler(this.tsbExport_Click);
            // 
            // tsbAdvanced
            // 
            this.tsbAdvanced.Name = "tsbAdvanced";
            resources.ApplyResources(this.tsbAdvanced, "tsbAdvanced");
            // 
            // tsbHelp
            // 
            resources.ApplyResources(this.tsbHelp, "tsbHelp");
            this.tsbHelp.Name = "tsbHelp";
            this.tsbHelp.Click += new System.EventHandler(tsbHelp_Click);
            // 
            // tsmiNormalView
            // 
            this.tsmiNormalView.Name = "tsmiNormalView";
            resources.ApplyResources(this.tsmiNormalView, "tsmiNormalView");
            // 
            // pnlObjectDetails
            // 
            this.pnlObjectDetails.Controls.Add(this.label1);
            this.pnlObjectDetails.Controls.Add(this.lblObjectNo);
            this.pnlObjectDetails.Controls.Add(this.lblCaptionLastEditedOn);
            this.pnlObjectDetails.Controls.Add(this.label2);
            this.pnlObjectDetails.Controls.Add(this.lblLastEditedOn);
            this.pnlObjectDetails.Controls.Add(this.lblObjectDesc);
            resources.ApplyResources(this.pnlObjectDetails, "pnlObjectDetails");
            this.pnlObjectDetails.Name = "pnlObjectDetails";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // lblObjectNo
            //             
            resources.ApplyResources(this.lblObjectNo, "lblObjectNo");
            this.lblObjectNo.Name = "lblObjectNo";
            // 
            // lblCaptionLastEditedOn
            // 
            resources.ApplyResources(this.lblCaptionLastEditedOn, "lblCaptionLastEditedOn");
            this.lblCaptionLastEditedOn.Name = "lblCaptionLastEditedOn";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // lblLastEditedOn
            // 
            resources.ApplyResources(this.lblLastEditedOn, "lblLastEditedOn");
            this.lblLastEditedOn.Name = "lblLastEditedOn";
            // 
            // lblObjectDesc
            // 
            resources.ApplyResources(this.lblObjectDesc, "lblObjectDesc");
            this.lblObjectDesc.Name = "lblObjectDesc";
            // 
            // pnlObject
            // 
            this.pnlObject.Controls.Add(this.pctObjectIcon);
            this.pnlObject.Controls.Add(this.lblObjectCount);
            this.pnlObject.Controls.Add(this.lblObject);
            resources.ApplyResources(this.pnlObject, "pnlObject");
            this.pnlObject.Name = "pnlObject";
            this.pnlObject.Paint += new System.Windows.Forms.PaintEventHandler(this.pnlObject_Paint);
            // 
            // pctObjectIcon
            // 
            this.pctObjectIcon.BackColor = System.Drawing.SystemColors.GradientInactiveCaption;
            resources.ApplyResources(this.pctObjectIcon, "pctObjectIcon");
            this.pctObjectIcon.Name = "pctObjectIcon";
            this.pctObjectIcon.TabStop = false;
            this.pctObjectIcon.Paint += new System.Windows.Forms.PaintEventHandler(this.pctObjectIcon_Paint);
            // 
            // lblObjectCount
            // 
            resources.ApplyResources(this.lblObjectCount, "lblObjectCount");
            this.lblObjectCount.Name = "lblObjectCount";
            // 
            // lblObject
            //             
            resources.ApplyResources(this.lblObject, "lblObject");
            this.lblObject.Name = "lblObject";
            // 
            // pctWrenchIcon
            // 
            this.pctWrenchIcon.BackColor = System.Drawing.SystemColors.GradientInactiveCaption;            
            resources.ApplyResources(this.pctWrenchIcon, "pctWrenchIcon");
            this.pctWrenchIcon.Name = "pctWrenchIcon";
            this.pctWrenchIcon.TabStop = false;
            // 
            // navBarGroupControlContainer1
            // 
            this.navBarGroupControlContainer1.Controls.Add(this.grdResentList);
            this.navBarGroupControlContainer1.Name = "navBarGroupControlContainer1";
            resources.ApplyResources(this.navBarGroupControlContainer1, "navBarGroupControlContainer1");
            // 
            // grdResentList
            // 
            this.grdResentList.ContextMenuStrip = this.cmnuResentItem;
            resources.ApplyResources(this.grdResentList, "grdResentList");
            this.grdResentList.MainView = this.gridView1;
            this.grdResentList.Name = "grdResentList";
            this.grdResentList.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.rptRecent,
            this.rptImage,
            this.ricboIcon});
            this.grdResentList.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView1});
            this.grdResentList.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.grdResentList_MouseDoubleClick);
            // 
            // cmnuResentItem
            //
            this.cmnuResentItem.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmPin,
            this.tsmUnpin});
            this.cmnuResentItem.Name = "cmnuResentItem";
            resources.ApplyResources(this.cmnuResentItem, "cmnuResentItem");
            this.cmnuResentItem.Opening += new System.ComponentModel.CancelEventHandler(this.cmnuResentItem_Opening);

            //tsmPin
            // 
            this.tsmPin.Name = "tsmPin";
            resources.ApplyResources(this.tsmPin, "tsmPin");
            this.tsmPin.Click += new System.EventHandler(this.tsmPin_Click);
            // 
            // tsmUnpin
            // 
            this.tsmUnpin.Name = "tsmUnpin";
            resources.ApplyResources(this.tsmUnpin, "tsmUnpin");
            this.tsmUnpin.Click += new System.EventHandler(this.tsmUnpin_Click);
            // 
            // gridView1
            // 
            this.gridView1.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.grdclIconTyp,
            this.grdclIcons,
            this.grdObjectName,
            this.grdObjectId,
            this.grdclGrpType,
            this.grdLastUsed,
            this.grdLoginName});
            this.gridView1.GridControl = this.grdResentList;
            this.gridView1.GroupCount = 1;
            resources.ApplyResources(this.gridView1, "gridView1");
            this.gridView1.Name = "gridView1";
            this.gridView1.OptionsView.ShowColumnHeaders = false;
            this.gridView1.OptionsView.ShowGroupPanel = false;
            this.gridView1.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] {
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.grdclGrpType, DevExpress.Data.ColumnSortOrder.Ascending)});
            this.gridView1.GroupRowCollapsing += new DevExpress.XtraGrid.Views.Base.RowAllowEventHandler(this.gridView1_GroupRowCollapsing);
            this.gridView1.GroupRowExpanding += new DevExpress.XtraGrid.Views.Base.RowAllowEventHandler(this.gridView1_GroupRowExpanding);
            // 
            // grdclIconTyp
            // 
            this.grdclIconTyp.ColumnEdit = this.ricboIcon;
            this.grdclIconTyp.FieldName = "ICON_TYPE";
            this.grdclIconTyp.MaxWidth = 25;
            this.grdclIconTyp.Name = "grdclIconTyp";
            this.grdclIconTyp.OptionsColumn.AllowEdit = false;
            this.grdclIconTyp.OptionsColumn.ReadOnly = true;
            this.grdclIconTyp.OptionsColumn.ShowCaption = false;
            this.grdclIconTyp.OptionsColumn.ShowInCustomizationForm = false;
            this.grdclIconTyp.OptionsFilter.AllowAutoFilter = false;
            this.grdclIconTyp.OptionsFilter.AllowFilter = false;
            resources.ApplyResources(this.grdclIconTyp, "grdclIconTyp");
            // 
            // ricboIcon
            // 
            resources.ApplyResources(this.ricboIcon, "ricboIcon");
            this.ricboIcon.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("ricboIcon.Items"), resources.GetObject("ricboIcon.Items1"), ((int)(resources.GetObject("ricboIcon.Items2")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("ricboIcon.Items3"), resources.GetObject("ricboIcon.Items4"), ((int)(resources.GetObject("ricboIcon.Items5")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("ricboIcon.Items6"), resources.GetObject("ricboIcon.Items7"), ((int)(resources.GetObject("ricboIcon.Items8")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("ricboIcon.Items9"), resources.GetObject("ricboIcon.Items10"), ((int)(resources.GetObject("ricboIcon.Items11")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("ricboIcon.Items12"), resources.GetObject("ricboIcon.Items13"), ((int)(resources.GetObject("ricboIcon.Items14")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("ricboIcon.Items15"), resources.GetObject("ricboIcon.Items16"), ((int)(resources.GetObject("ricboIcon.Items17")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("ricboIcon.Items18"), resources.GetObject("ricboIcon.Items19"), ((int)(resources.GetObject("ricboIcon.Items20")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("ricboIcon.Items21"), resources.GetObject("ricboIcon.Items22"), ((int)(resources.GetObject("ricboIcon.Items23")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("ricboIcon.Items24"), resources.GetObject("ricboIcon.Items25"), ((int)(resources.GetObject("ricboIcon.Items26"))))});
            this.ricboIcon.Name = "ricboIcon";
            this.ricboIcon.SmallImages = this.imgResend;
            // 
            // imgResend
            // 
            this.imgResend.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgResend.ImageStream")));
            this.imgResend.TransparentColor = System.Drawing.Color.Transparent;
            this.imgResend.Images.SetKeyName(0, "0.png");
            this.imgResend.Images.SetKeyName(1, "1.png");
            this.imgResend.Images.SetKeyName(2, "2.png");
            this.imgResend.Images.SetKeyName(3, "3.png");
            this.imgResend.Images.SetKeyName(4, "4.png");
            this.imgResend.Images.SetKeyName(5, "CN.png");
            this.imgResend.Images.SetKeyName(6, "");
            this.imgResend.Images.SetKeyName(7, "");
            this.imgResend.Images.SetKeyName(8, "");
            // 
            // grdclIcons
            // 
            resources.ApplyResources(this.grdclIcons, "grdclIcons");
            this.grdclIcons.FieldName = "OBJECT_TYPE";
            this.grdclIcons.Name = "grdclIcons";
            this.grdclIcons.OptionsColumn.AllowEdit = false;
            this.grdclIcons.OptionsColumn.ShowCaption = false;
            this.grdclIcons.OptionsColumn.ShowInCustomizationForm = false;
            this.grdclIcons.OptionsFilter.AllowAutoFilter = false;
            this.grdclIcons.OptionsFilter.AllowFilter = false;
            // 
            // grdObjectName
            // 
            this.grdObjectName.FieldName = "OBJECT_NAME";
            this.grdObjectName.Name = "grdObjectName";
            this.grdObjectName.OptionsColumn.AllowEdit = false;
            this.grdObjectName.OptionsColumn.ShowCaption = false;
            this.grdObjectName.OptionsColumn.ShowInCustomizationForm = false;
            this.grdObjectName.OptionsFilter.AllowAutoFilter = false;
            this.grdObjectName.OptionsFilter.AllowFilter = false;
            resources.ApplyResources(this.grdObjectName, "grdObjectName");
            // 
            // grdObjectId
            // 
            resources.ApplyResources(this.grdObjectId, "grdObjectId");
            this.grdObjectId.FieldName = "OBJECT_ID";
            this.grdObjectId.Name = "grdObjectId";
            this.grdObjectId.OptionsColumn.AllowEdit = false;
            this.grdObjectId.OptionsColumn.ShowCaption = false;
            this.grdObjectId.OptionsColumn.ShowInCustomizationForm = false;
            this.grdObjectId.OptionsFilter.AllowAutoFilter = false;
            this.grdObjectId.OptionsFilter.AllowFilter = false;
            // 
            // grdclGrpType
            // 
            this.grdclGrpType.ColumnEdit = this.rptRecent;
            this.grdclGrpType.FieldName = "GROUP_TYPE";
            this.grdclGrpType.Name = "grdclGrpType";
            this.grdclGrpType.OptionsColumn.AllowEdit = false;
            this.grdclGrpType.OptionsColumn.ShowCaption = false;
            this.grdclGrpType.OptionsColumn.ShowInCustomizationForm = false;
            this.grdclGrpType.OptionsFilter.AllowAutoFilter = false;
            this.grdclGrpType.OptionsFilter.AllowFilter = false;
            this.grdclGrpType.SortMode = DevExpress.XtraGrid.ColumnSortMode.Value;
            // 
            // rptRecent
            // 
            resources.ApplyResources(this.rptRecent, "rptRecent");
            this.rptRecent.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rptRecent.Items"), resources.GetObject("rptRecent.Items1"), ((int)(resources.GetObject("rptRecent.Items2")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rptRecent.Items3"), resources.GetObject("rptRecent.Items4"), ((int)(resources.GetObject("rptRecent.Items5")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rptRecent.Items6"), resources.GetObject("rptRecent.Items7"), ((int)(resources.GetObject("rptRecent.Items8")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rptRecent.Items9"), resources.GetObject("rptRecent.Items10"), ((int)(resources.GetObject("rptRecent.Items11")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rptRecent.Items12"), resources.GetObject("rptRecent.Items13"), ((int)(resources.GetObject("rptRecent.Items14")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rptRecent.Items15"), resources.GetObject("rptRecent.Items16"), ((int)(resources.GetObject("rptRecent.Items17")))),           
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rptRecent.Items18"), resources.GetObject("rptRecent.Items19"), ((int)(resources.GetObject("rptRecent.Items20")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rptRecent.Items21"), resources.GetObject("rptRecent.Items22"), ((int)(resources.GetObject("rptRecent.Items23"))))});
            this.rptRecent.Name = "rptRecent";
            // 
            // grdLastUsed
            // 
            resources.ApplyResources(this.grdLastUsed, "grdLastUsed");
            this.grdLastUsed.FieldName = "LAST_USED_DATE";
            this.grdLastUsed.Name = "grdLastUsed";
            // 
            // grdLoginName
            // 
            resources.ApplyResources(this.grdLoginName, "grdLoginName");
            this.grdLoginName.FieldName = "LOGIN_NAME";
            this.grdLoginName.Name = "grdLoginName";
            // 
            // rptImage
            // 
            resources.ApplyResources(this.rptImage, "rptImage");
            this.rptImage.Name = "rptImage";
            // 
            // cmnuPersonalFolder
            // 
            this.cmnuPersonalFolder.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmAddFolder,
            this.tsmBulkImportPersonalFolder,
            this.tsmRenameFolder,
            this.tsmDeleteFolder,
            this.tsmPublishFolder,
            this.tsmBulkCopyOut,
            this.tsmiPCreateShortcut,
            this.tSSRuleSeparator,
            this.tsmCreateRule,
            this.tsmInheritRule,
            this.tSSCopyPasteSeparator,
            this.tsmCopyPF,
            this.tsmPastePF,
            this.tSSHideUnHideseparator,
            this.tsmAssignCustomPropertyLOVToolStripMenuItem,
            this.tsmHidePF,
            this.tsmUnhidePF,
            this.tsmPHideWrenchEnt});
            this.cmnuPersonalFolder.Name = "cmnuPersonalFolder";
            resources.ApplyResources(this.cmnuPersonalFolder, "cmnuPersonalFolder");
            this.cmnuPersonalFolder.Opening += new System.ComponentModel.CancelEventHandler(this.cmnuPersonalFolder_Opening);
            // 
            // tsmAddFolder
            // 
            this.tsmAddFolder.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmSingleFolder,
            this.tsmGenerateTemplate,
            this.tsmImportFromExcel,
            this.tsmCreateFromGenelogy});
            this.tsmAddFolder.Name = "tsmAddFolder";
            resources.ApplyResources(this.tsmAddFolder, "tsmAddFolder");
            this.tsmAddFolder.Click += new System.EventHandler(this.tsmAddFolder_Click);
            // 
            // tsmSingleFolder
            // 
            this.tsmSingleFolder.Name = "tsmSingleFolder";
            resources.ApplyResources(this.tsmSingleFolder, "tsmSingleFolder");
            this.tsmSingleFolder.Click += new System.EventHandler(this.tsmSingleFolder_Click);
            // 
            // tsmGenerateTemplate
            // 
            this.tsmGenerateTemplate.Name = "tsmGenerateTemplate";
            resources.ApplyResources(this.tsmGenerateTemplate, "tsmGenerateTemplate");
            this.tsmGenerateTemplate.Click += new System.EventHandler(this.tsmGenerateTemplate_Click);
            // 
            // tsmImportFromExcel
            // 
            this.tsmImportFromExcel.Name = "tsmImportFromExcel";
            resources.ApplyResources(this.tsmImportFromExcel, "tsmImportFromExcel");
            this.tsmImportFromExcel.Click += new System.EventHandler(this.tsmImportFromExcel_Click);
            // 
            // tsmCreateFromGenelogy            
            // 
            this.tsmCreateFromGenelogy.Name = "tsmCreateFromGenelogy";
            resources.ApplyResources(this.tsmCreateFromGenelogy, "tsmCreateFromGenelogy");            
            // 
            // tsmBulkImportPersonalFolder
            //             
            this.tsmBulkImportPersonalFolder.Name = "tsmBulkImportPersonalFolder";
            resources.ApplyResources(this.tsmBulkImportPersonalFolder, "tsmBulkImportPersonalFolder");
            this.tsmBulkImportPersonalFolder.Click += new System.EventHandler(this.tsmBulkImportPersonalFolder_Click);
            // 
            // tsmRenameFolder
            // 
            this.tsmRenameFolder.Name = "tsmRenameFolder";
            resources.ApplyResources(this.tsmRenameFolder, "tsmRenameFolder");
            this.tsmRenameFolder.Click += new System.EventHandler(this.tsmRenameFolder_Click);
            // 
            // tsmDeleteFolder
            // 
            this.tsmDeleteFolder.Name = "tsmDeleteFolder";
            resources.ApplyResources(this.tsmDeleteFolder, "tsmDeleteFolder");
            this.tsmDeleteFolder.Click += new System.EventHandler(this.tsmDeleteFolder_Click);
            // 
            // tsmPublishFolder
            // 
            this.tsmPublishFolder.Name = "tsmPublishFolder";
            resources.ApplyResources(this.tsmPublishFolder, "tsmPublishFolder");
            this.tsmPublishFolder.Click += new System.EventHandler(this.tsmPublishFolder_Click);
            // 
            // tsmBulkCopyOut
            // 
            this.tsmBulkCopyOut.Name = "tsmBulkCopyOut";
            resources.ApplyResources(this.tsmBulkCopyOut, "tsmBulkCopyOut");
            this.tsmBulkCopyOut.Click += new System.EventHandler(this.tsmBulkCopyOut_Click);
            // 
            // tsmiPCreateShortcut
            // 
            this.tsmiPCreateShortcut.Name = "tsmiPCreateShortcut";
            resources.ApplyResources(this.tsmiPCreateShortcut, "tsmiPCreateShortcut");
            this.tsmiPCreateShortcut.Click += new System.EventHandler(this.tsmiPCreateShortcut_Click);
            // 
            // tSSRuleSeparator
            // 
            this.tSSRuleSeparator.Name = "tSSRuleSeparator";
            resources.ApplyResources(this.tSSRuleSeparator, "tSSRuleSeparator");
            // 
            // tsmCreateRule
            // 
            this.tsmCreateRule.Name = "tsmCreateRule";
            resources.ApplyResources(this.tsmCreateRule, "tsmCreateRule");
            this.tsmCreateRule.Click += new System.EventHandler(this.tsmCreateRule_Click);
            // 
            // tsmInheritRule
            // 
            this.tsmInheritRule.Name = "tsmInheritRule";
            resources.ApplyResources(this.tsmInheritRule, "tsmInheritRule");
            this.tsmInheritRule.Click += new System.EventHandler(this.tsmInheritRule_Click);
            // 
            // tSSCopyPasteSeparator
            // 
            this.tSSCopyPasteSeparator.Name = "tSSCopyPasteSeparator";
            resources.ApplyResources(this.tSSCopyPasteSeparator, "tSSCopyPasteSeparator");
            // 
            // tsmCopyPF
            // 
            this.tsmCopyPF.Name = "tsmCopyPF";
            resources.ApplyResources(this.tsmCopyPF, "tsmCopyPF");
            this.tsmCopyPF.Click += new System.EventHandler(this.tsmCopyPF_Click);
            // 
            // tsmPastePF
            // 
            this.tsmPastePF.Name = "tsmPastePF";
            resources.ApplyResources(this.tsmPastePF, "tsmPastePF");
            this.tsmPastePF.Click += new System.EventHandler(this.tsmPastePF_Click);
            // 
            // tSSHideUnHideseparator
            // 
            this.tSSHideUnHideseparator.Name = "tSSHideUnHideseparator";
            resources.ApplyResources(this.tSSHideUnHideseparator, "tSSHideUnHideseparator");
            // 
            // tsmAssignCustomPropertyLOVToolStripMenuItem
            // 
            this.tsmAssignCustomPropertyLOVToolStripMenuItem.Name = "tsmAssignCustomPropertyLOVToolStripMenuItem";
            resources.ApplyResources(this.tsmAssignCustomPropertyLOVToolStripMenuItem, "tsmAssignCustomPropertyLOVToolStripMenuItem");
            this.tsmAssignCustomPropertyLOVToolStripMenuItem.Click += new EventHandler(this.tsmAssignCustomPropertyLOVToolStripMenuItem_Click);
            // 
            // tsmHidePF
            // 
            this.tsmHidePF.Name = "tsmHidePF";
            resources.ApplyResources(this.tsmHidePF, "tsmHidePF");
            this.tsmHidePF.Click += new System.EventHandler(this.tsmHidePF_Click);
            // 
            // tsmUnhidePF
            // 
            this.tsmUnhidePF.Name = "tsmUnhidePF";
            resources.ApplyResources(this.tsmUnhidePF, "tsmUnhidePF");
            this.tsmUnhidePF.Click += new System.EventHandler(this.tsmUnhidePF_Click);
            // 
            // tsmPHideWrenchEnt
            // 
            this.tsmPHideWrenchEnt.Name = "tsmPHideWrenchEnt";
            resources.ApplyResources(this.tsmPHideWrenchEnt, "tsmPHideWrenchEnt");
            this.tsmPHideWrenchEnt.Click += new System.EventHandler(this.tsmPHideWrenchEnt_Click);
            // 
            // navBarGroupControlContainer3
            // 
            this.navBarGroupControlContainer3.Controls.Add(this.panel3);
            this.navBarGroupControlContainer3.Name = "navBarGroupControlContainer3";
            resources.ApplyResources(this.navBarGroupControlContainer3, "navBarGroupControlContainer3");
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.pnlFolders);
            this.panel3.Controls.Add(this.pnlFolderSearch);
            resources.ApplyResources(this.panel3, "panel3");
            this.panel3.Name = "panel3";
            // 
            // pnlFolders
            // 
            this.pnlFolders.Controls.Add(this.xtlExplorer);
            resources.ApplyResources(this.pnlFolders, "pnlFolders");
            this.pnlFolders.Name = "pnlFolders";
            // 
            // xtlExplorer
            //
            this.xtlExplorer.AllowDrop = true;
            this.xtlExplorer.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.tlcGenoKey,
            this.tlcParentGenoyKey,
            this.tlcLevelNumber,
            this.tlcObject,
            this.tlcLevelCode,
            this.tlcLevelDescr,
            this.tlcLevelCodeDisplay,
            this.tlcObjectCategory,
            this.tlcObjectSubCategory});
            this.xtlExplorer.ContextMenuStrip = this.cmnuProject;
            resources.ApplyResources(this.xtlExplorer, "xtlExplorer");
            this.xtlExplorer.Name = "xtlExplorer";
            this.xtlExplorer.OptionsBehavior.Editable = false;
            this.xtlExplorer.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.xtlExplorer.OptionsView.ShowColumns = false;
            this.xtlExplorer.OptionsView.ShowHorzLines = false;
            this.xtlExplorer.OptionsView.ShowIndicator = false;
            this.xtlExplorer.ToolTipController = this.tlpFolder;
            this.xtlExplorer.NodeCellStyle += new DevExpress.XtraTreeList.GetCustomNodeCellStyleEventHandler(this.xtlExplorer_NodeCellStyle);
            this.xtlExplorer.BeforeFocusNode += new DevExpress.XtraTreeList.BeforeFocusNodeEventHandler(this.xtlExplorer_BeforeFocusNode);
            this.xtlExplorer.AfterExpand += new DevExpress.XtraTreeList.NodeEventHandler(this.xtlExplorer_AfterExpand);
            this.xtlExplorer.AfterCollapse += new DevExpress.XtraTreeList.NodeEventHandler(this.xtlExplorer_AfterCollapse);
            this.xtlExplorer.AfterFocusNode += new DevExpress.XtraTreeList.NodeEventHandler(this.xtlExplorer_AfterFocusNode);
            this.xtlExplorer.FocusedNodeChanged += new DevExpress.XtraTreeList.FocusedNodeChangedEventHandler(this.xtlExplorer_FocusedNodeChanged);
            this.xtlExplorer.ValidateNode += new DevExpress.XtraTreeList.ValidateNodeEventHandler(this.xtlExplorer_ValidateNode);
            this.xtlExplorer.CellValueChanged += new DevExpress.XtraTreeList.CellValueChangedEventHandler(this.xtlExplorer_CellValueChanged);
            this.xtlExplorer.DragDrop += new System.Windows.Forms.DragEventHandler(this.xtlExplorer_DragDrop);
            this.xtlExplorer.DragEnter += new System.Windows.Forms.DragEventHandler(this.xtlExplorer_DragEnter);
            this.xtlExplorer.KeyDown += new System.Windows.Forms.KeyEventHandler(this.xtlExplorer_KeyDown);
            this.xtlExplorer.Leave += new System.EventHandler(this.xtlExplorer_Leave);
            this.xtlExplorer.MouseClick += new System.Windows.Forms.MouseEventHandler(this.xtlExplorer_MouseClick);
            // 
            // tlcGenoKey
            //             
            resources.ApplyResources(this.tlcGenoKey, "tlcGenoKey");
            this.tlcGenoKey.FieldName = "GENO_KEY";
            this.tlcGenoKey.Name = "tlcGenoKey";
            this.tlcGenoKey.OptionsColumn.AllowEdit = false;
            this.tlcGenoKey.OptionsColumn.AllowFocus = false;
            this.tlcGenoKey.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcGenoKey.OptionsColumn.ReadOnly = true;
            this.tlcGenoKey.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlcParentGenoyKey
            //
            resources.ApplyResources(this.tlcParentGenoyKey, "tlcParentGenoyKey");
            this.tlcParentGenoyKey.FieldName = "PARENT_GENO_KEY";
            this.tlcParentGenoyKey.Name = "tlcParentGenoyKey";
            this.tlcParentGenoyKey.OptionsColumn.AllowEdit = false;
            this.tlcParentGenoyKey.OptionsColumn.AllowFocus = false;
            this.tlcParentGenoyKey.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcParentGenoyKey.OptionsColumn.ReadOnly = true;
            this.tlcParentGenoyKey.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlcLevelNumber
            // 
            resources.ApplyResources(this.tlcLevelNumber, "tlcLevelNumber");
            this.tlcLevelNumber.FieldName = "LEVEL_NUMBER";
            this.tlcLevelNumber.Name = "tlcLevelNumber";
            // 
            // tlcObject
            // 
            resources.ApplyResources(this.tlcObject, "tlcObject");
            this.tlcObject.FieldName = "OBJECT";
            this.tlcObject.Name = "tlcObject";
            // 
            // tlcLevelCode
            // 
            resources.ApplyResources(this.tlcLevelCode, "tlcLevelCode");
            this.tlcLevelCode.FieldName = "LEVEL_CODE";
            this.tlcLevelCode.Name = "tlcLevelCode";
            this.tlcLevelCode.OptionsColumn.AllowEdit = false;
            this.tlcLevelCode.OptionsColumn.AllowFocus = false;
            this.tlcLevelCode.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcLevelCode.OptionsColumn.ReadOnly = true;
            this.tlcLevelCode.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlcLevelDescr
            // 
            resources.ApplyResources(this.tlcLevelDescr, "tlcLevelDescr");
            this.tlcLevelDescr.FieldName = "LEVEL_DESCRIPTION";
            this.tlcLevelDescr.Name = "tlcLevelDescr";
            //
            // tlcLevelCodeDisplay
            //
            resources.ApplyResources(this.tlcLevelCodeDisplay, "tlcLevelCodeDisplay");
            this.tlcLevelCodeDisplay.FieldName = "LVL_CODE_DISP_STRING";
            this.tlcLevelCodeDisplay.Name = "tlcLevelCodeDisplay";
            //
            // tlcObjectCategory
            //
            resources.ApplyResources(this.tlcObjectCategory, "tlcObjectCategory");
            this.tlcObjectCategory.FieldName = "OBJECT_CATEGORY";
            this.tlcObjectCategory.Name = "tlcObjectCategory";
            //
            // tlcObjectSubCategory
            //
            resources.ApplyResources(this.tlcObjectSubCategory, "tlcObjectSubCategory");
            this.tlcObjectSubCategory.FieldName = "OBJECT_SUB_CATEGORY";
            this.tlcObjectSubCategory.Name = "tlcObjectSubCategory";
            //
            // tlpFolder
            //
            this.tlpFolder.ShowBeak = true;        
            this.tlpFolder.GetActiveObjectInfo += new DevExpress.Utils.ToolTipControllerGetActiveObjectInfoEventHandler(tlpFolder_GetActiveObjectInfo);
            // 
            // pnlFolderSearch
            //
            this.pnlFolderSearch.Controls.Add(this.grbFolderSearch);
            resources.ApplyResources(this.pnlFolderSearch, "pnlFolderSearch");
            this.pnlFolderSearch.Name = "pnlFolderSearch";
            // 
            // grbFolderSearch
            //
            this.grbFolderSearch.Controls.Add(this.cboFindText);
            this.grbFolderSearch.Controls.Add(this.btnFolderSearch);
            this.grbFolderSearch.Controls.Add(this.pbSearchClose);
            this.grbFolderSearch.Controls.Add(this.cboSearchIn);
            this.grbFolderSearch.Controls.Add(this.lblSearch);
            this.grbFolderSearch.Controls.Add(this.lblLookFor);
            resources.ApplyResources(this.grbFolderSearch, "grbFolderSearch");
            this.grbFolderSearch.Name = "grbFolderSearch";
            this.grbFolderSearch.TabStop = false;
            // 
            // cboFindText
            // 
            this.cboFindText.FormattingEnabled = true;
            resources.ApplyResources(this.cboFindText, "cboFindText");
            this.cboFindText.Name = "cboFindText";
            // 
            // btnFolderSearch
            // 
            this.btnFolderSearch.ForeColor = System.Drawing.SystemColors.InfoText;
            resources.ApplyResources(this.btnFolderSearch, "btnFolderSearch");
            this.btnFolderSearch.Name = "btnFolderSearch";
            this.btnFolderSearch.UseVisualStyleBackColor = true;
            this.btnFolderSearch.Click += new System.EventHandler(this.btnFolderSearch_Click);
            // 
            // pbSearchClose
            //
            resources.ApplyResources(this.pbSearchClose, "pbSearchClose");
            this.pbSearchClose.Name = "pbSearchClose";
            this.pbSearchClose.TabStop = false;
            this.pbSearchClose.Click += new System.EventHandler(this.pbSearchClose_Click);
            // 
            // cboSearchIn
            // 
            this.cboSearchIn.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboSearchIn.FormattingEnabled = true;
            this.cboSearchIn.Items.AddRange(new object[] {
            resources.GetString("cboSearchIn.Items"),
            resources.GetString("cboSearchIn.Items1")});
            resources.ApplyResources(this.cboSearchIn, "cboSearchIn");
            this.cboSearchIn.Name = "cboSearchIn";
            // 
            // lblSearch
            // 
            resources.ApplyResources(this.lblSearch, "lblSearch");
            this.lblSearch.ForeColor = System.Drawing.Color.Black;
            this.lblSearch.Name = "lblSearch";
            // 
            // lblLookFor
            // 
            resources.ApplyResources(this.lblLookFor, "lblLookFor");
            this.lblLookFor.ForeColor = System.Drawing.Color.Black;
            this.lblLookFor.Name = "lblLookFor";
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.SystemColors.GradientInactiveCaption;
            this.panel1.Controls.Add(this.pnlObject);
            this.panel1.Controls.Add(this.lblLoginDate);
            this.panel1.Controls.Add(this.pnlObjectDetails);
            this.panel1.Controls.Add(this.lblUserName);
            this.panel1.Controls.Add(this.lblServerName);
            this.panel1.Controls.Add(this.pctWrenchIcon);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // lblLoginDate 
            //
            resources.ApplyResources(this.lblLoginDate, "lblLoginDate");
            this.lblLoginDate.BackColor = System.Drawing.Color.Transparent;
            this.lblLoginDate.Name = "lblLoginDate";
            // 
            // lblUserName
            //
            resources.ApplyResources(this.lblUserName, "lblUserName");
            this.lblUserName.BackColor = System.Drawing.Color.Transparent;
            this.lblUserName.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblUserName.Name = "lblUserName";
            this.lblUserName.DoubleClick += new System.EventHandler(this.lblUserName_DoubleClick);

            this.lblUserName.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lblUserName_MouseDown_1);
            this.lblUserName.MouseHover += new System.EventHandler(this.lblUserName_MouseHover);                        

            // 
            // lblServerName
            // 
            resources.ApplyResources(this.lblServerName, "lblServerName");
            this.lblServerName.BackColor = System.Drawing.Color.Transparent;
            this.lblServerName.Name = "lblServerName";            
            // 
            // pnlList
            // 
            this.pnlList.Controls.Add(this.spltSearch);
            this.pnlList.Controls.Add(this.splitterControl1);
            this.pnlList.Controls.Add(this.nbcOptions);
            this.pnlList.Controls.Add(this.tsPageBar);
            resources.ApplyResources(this.pnlList, "pnlList");
            this.pnlList.Name = "pnlList";
            // 
            // spltSearch
            // 
            resources.ApplyResources(this.spltSearch, "spltSearch");
            this.spltSearch.Name = "spltSearch";
            this.spltSearch.Panel1Collapsed = true;
            // 
            // spltSearch.Panel2
            //
            this.spltSearch.Panel2.Controls.Add(this.splitContainer2);
            this.spltSearch.Panel2.Controls.Add(this.pnlBackToPivot);
            this.spltSearch.Panel2.Controls.Add(this.pnlProgress);
            // 
            // splitContainer2
            //
            resources.ApplyResources(this.splitContainer2, "splitContainer2");
            this.splitContainer2.Name = "splitContainer2";
            // 
            // splitContainer2.Panel1
            // 
            this.splitContainer2.Panel1.BackColor = System.Drawing.SystemColors.Control;
            this.splitContainer2.Panel1.Controls.Add(this.chkAlwaysContent);
            this.splitContainer2.Panel1.Controls.Add(this.tsOptions);
            // 
            // splitContainer2.Panel2
            // 
            this.splitContainer2.Panel2.Controls.Add(this.gcObjets);
            this.splitContainer2.Panel2.Controls.Add(this.lblShowContent);
            this.splitContainer2.Panel2.Controls.Add(this.lblCloseContent);
            // 
            // chkAlwaysContent
            // 
            resources.ApplyResources(this.chkAlwaysContent, "chkAlwaysContent");
            this.chkAlwaysContent.Name = "chkAlwaysContent";
            this.chkAlwaysContent.UseVisualStyleBackColor = true;
            this.chkAlwaysContent.CheckedChanged += new System.EventHandler(this.chkAlwaysContent_CheckedChanged);
            // 
            // tsOptions
            // 
            this.tsOptions.BackColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(this.tsOptions, "tsOptions");
            this.tsOptions.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmsbNewItems,
            this.toolStripSeparator1,
            this.toolStripSeparator4,
            this.tsmSearchItems,
            this.toolStripSeparator5});
            this.tsOptions.Name = "tsOptions";
            // 
            // tsmsbNewItems
            //
            this.tsmsbNewItems.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmsbSingleDoc,
            this.tsmsbMultiDocs,
            this.tsmsbProject,
            this.tsmsbEnquiry,
            this.tsmsbStandardBOM,
            this.tsmsbMaterialBOM});
            this.tsmsbNewItems.Image = global::WelleRa.Properties.Resources.tsNew_Image;
            resources.ApplyResources(this.tsmsbNewItems, "tsmsbNewItems");
            this.tsmsbNewItems.Name = "tsmsbNewItems";
            this.tsmsbNewItems.Click += new System.EventHandler(this.tsmsbNewItems_Click);
            // 
            // tsmsbSingleDoc 
            //
            this.tsmsbSingleDoc.Name = "tsmsbSingleDoc";
            resources.ApplyResources(this.tsmsbSingleDoc, "tsmsbSingleDoc");
            this.tsmsbSingleDoc.Click += new System.EventHandler(this.tsmsbSingleDoc_Click);
            // 
            // tsmsbMultiDocs
            // 
            this.tsmsbMultiDocs.Name = "tsmsbMultiDocs";
            resources.ApplyResources(this.tsmsbMultiDocs, "tsmsbMultiDocs");
            this.tsmsbMultiDocs.Click += new System.EventHandler(this.tsmsbMultiDocs_Click);
            // 
            // tsmsbProject
            // 
            this.tsmsbProject.Name = "tsmsbProject";
            resources.ApplyResources(this.tsmsbProject, "tsmsbProject");
            this.tsmsbProject.Click += new System.EventHandler(this.tsmsbProject_Click);
            // 
            // tsmsbEnquiry 
            //
            this.tsmsbEnquiry.Name = "tsmsbEnquiry";
            resources.ApplyResources(this.tsmsbEnquiry, "tsmsbEnquiry");
            this.tsmsbEnquiry.Click += new System.EventHandler(this.tsmsbEnquiry_Click);
            // 
            // tsmsbStandardBOM
            // 
            this.tsmsbStandardBOM.Name = "tsmsbStandardBOM";
            resources.ApplyResources(this.tsmsbStandardBOM, "tsmsbStandardBOM");
            this.tsmsbStandardBOM.Click += new System.EventHandler(this.tsmsbStandardBOM_Click);
            // 
            // tsmsbMaterialBOM 
            //
            this.tsmsbMaterialBOM.Name = "tsmsbMaterialBOM";
            resources.ApplyResources(this.tsmsbMaterialBOM, "tsmsbMaterialBOM");
            this.tsmsbMaterialBOM.Click += new System.EventHandler(this.tsmsbMaterialBOM_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            resources.ApplyResources(this.toolStripSeparator4, "toolStripSeparator4");
            // 
            // tsmSearchItems
            // 
            this.tsmSearchItems.Image = global::WelleRa.Properties.Resources.nbgContentSearch_SmallImage;
            resources.ApplyResources(this.tsmSearchItems, "tsmSearchItems");
            this.tsmSearchItems.Name = "tsmSearchItems";
            this.tsmSearchItems.Click += new System.EventHandler(this.tsmSearchItems_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            resources.ApplyResources(this.toolStripSeparator5, "toolStripSeparator5");
            // 
            // gcObjets
            // 
            this.gcObjets.AllowDrop = true;
            this.gcObjets.AllowRestoreSelectionAndFocusedRow = DevExpress.Utils.DefaultBoolean.True;
            this.gcObjets.ContextMenuStrip = this.cmnuProjs;            
            resources.ApplyResources(this.gcObjets, "gcObjets");
            this.gcObjets.MainView = this.gvObjects;
            this.gcObjets.Name = "gcObjets";
            this.gcObjets.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.RPI_attachments,
            this.ricboImgObjects,
            this.RPI_ThumpNail,
            this.RPIView,
            this.repTextEdit1ssss,
            this.RPIShowDetails,
            this.RPI_PF,
            this.RPIDate,
            this.rpiHasSpecter,
            this.RPI_readUnread,
            this.rpiPriority,
            this.rpiModulesImage,
            this.rpiDateNew});            
            this.gcObjets.ToolTipController = this.tlpGrid;
            this.gcObjets.UseDisabledStatePainter = false;
            this.gcObjets.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvObjects,
            this.gridView2});
            this.gcObjets.Click += new System.EventHandler(this.gcObjets_Click);
            this.gcObjets.DragDrop += new System.Windows.Forms.DragEventHandler(this.gcObjets_DragDrop);
            this.gcObjets.DragEnter += new System.Windows.Forms.DragEventHandler(this.gcObjets_DragEnter);
            this.gcObjets.DoubleClick += new EventHandler(this.gcObjets_DoubleClick);
            this.gcObjets.SystemColorsChanged += new EventHandler(this.gcObjets_SystemColorsChanged);
            // 
            // gvObjects
            // 
            this.gvObjects.Appearance.Empty.BackColor = ((System.Drawing.Color)(resources.GetObject("gvObjects.Appearance.Empty.BackColor")));
            this.gvObjects.Appearance.Empty.BackColor2 = ((System.Drawing.Color)(resources.GetObject("gvObjects.Appearance.Empty.BackColor2")));
            this.gvObjects.Appearance.Empty.Options.UseBackColor = true;
            this.gvObjects.Appearance.FilterPanel.BackColor = ((System.Drawing.Color)(resources.GetObject("gvObjects.Appearance.FilterPanel.BackColor")));
            this.gvObjects.Appearance.FilterPanel.BackColor2 = ((System.Drawing.Color)(resources.GetObject("gvObjects.Appearance.FilterPanel.BackColor2")));
            this.gvObjects.Appearance.FilterPanel.Options.UseBackColor = true;
            this.gvObjects.Appearance.FocusedCell.BackColor = ((System.Drawing.Color)(resources.GetObject("gvObjects.Appearance.FocusedCell.BackColor")));
            this.gvObjects.Appearance.FocusedCell.BackColor2 = ((System.Drawing.Color)(resources.GetObject("gvObjects.Appearance.FocusedCell.BackColor2")));
            this.gvObjects.Appearance.FocusedCell.Options.UseBackColor = true;
            this.gvObjects.Appearance.FocusedRow.BackColor = ((System.Drawing.Color)(resources.GetObject("gvObjects.Appearance.FocusedRow.BackColor")));
            this.gvObjects.Appearance.FocusedRow.BackColor2 = ((System.Drawing.Color)(resources.GetObject("gvObjects.Appearance.FocusedRow.BackColor2")));
            this.gvObjects.Appearance.FocusedRow.ForeColor = ((System.Drawing.Color)(resources.GetObject("gvObjects.Appearance.FocusedRow.ForeColor")));
            this.gvObjects.Appearance.FocusedRow.Options.UseBackColor = true;
            this.gvObjects.Appearance.FocusedRow.Options.UseForeColor = true;
            this.gvObjects.Appearance.GroupPanel.ForeColor = ((System.Drawing.Color)(resources.GetObject("gvObjects.Appearance.GroupPanel.ForeColor")));
            this.gvObjects.Appearance.GroupPanel.Options.UseForeColor = true;
            this.gvObjects.Appearance.GroupRow.BackColor = ((System.Drawing.Color)(resources.GetObject("gvObjects.Appearance.GroupRow.BackColor")));
            this.gvObjects.Appearance.GroupRow.BackColor2 = ((System.Drawing.Color)(resources.GetObject("gvObjects.Appearance.GroupRow.BackColor2")));
            this.gvObjects.Appearance.GroupRow.Font = ((System.Drawing.Font)(resources.GetObject("gvObjects.Appearance.GroupRow.Font")));
            this.gvObjects.Appearance.GroupRow.ForeColor = ((System.Drawing.Color)(resources.GetObject("gvObjects.Appearance.GroupRow.ForeColor")));
            this.gvObjects.Appearance.GroupRow.Options.UseBackColor = true;
            this.gvObjects.Appearance.GroupRow.Options.UseFont = true;
            this.gvObjects.Appearance.GroupRow.Options.UseForeColor = true;            
            this.gvObjects.Appearance.HeaderPanel.Font = ((System.Drawing.Font)(resources.GetObject("gvObjects.Appearance.HeaderPanel.Font")));
            this.gvObjects.Appearance.HeaderPanel.Options.UseFont = true;
            this.gvObjects.Appearance.Row.BackColor = ((System.Drawing.Color)(resources.GetObject("gvObjects.Appearance.Row.BackColor")));
            this.gvObjects.Appearance.Row.BackColor2 = ((System.Drawing.Color)(resources.GetObject("gvObjects.Appearance.Row.BackColor2")));
            this.gvObjects.Appearance.Row.Font = ((System.Drawing.Font)(resources.GetObject("gvObjects.Appearance.Row.Font")));
            this.gvObjects.Appearance.Row.ForeColor = ((System.Drawing.Color)(resources.GetObject("gvObjects.Appearance.Row.ForeColor")));
            this.gvObjects.Appearance.Row.Options.UseBackColor = true;
            this.gvObjects.Appearance.Row.Options.UseFont = true;
            this.gvObjects.Appearance.Row.Options.UseForeColor = true;            
            this.gvObjects.Appearance.SelectedRow.BackColor = ((System.Drawing.Color)(resources.GetObject("gvObjects.Appearance.SelectedRow.BackColor")));
            this.gvObjects.Appearance.SelectedRow.BackColor2 = ((System.Drawing.Color)(resources.GetObject("gvObjects.Appearance.SelectedRow.BackColor2")));
            this.gvObjects.Appearance.SelectedRow.Options.UseBackColor = true;
            this.gvObjects.AppearancePrint.Row.ForeColor = ((System.Drawing.Color)(resources.GetObject("gvObjects.AppearancePrint.Row.ForeColor")));
            this.gvObjects.AppearancePrint.Row.Options.UseForeColor = true;
            this.gvObjects.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridColumn1});
            this.gvObjects.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.CellFocus;
            this.gvObjects.GridControl = this.gcObjets;
            this.gvObjects.Images = this.imgImages16;
            this.gvObjects.Name = "gvObjects";
            this.gvObjects.OptionsBehavior.Editable = false;
            this.gvObjects.OptionsMenu.EnableFooterMenu = false;
        }
    }
}
