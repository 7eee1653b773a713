/*
 * Declares three call-back contracts, IExplorer, IShowObjects and ICorrespondence, through which
 * callers reach explorer, object-window and correspondence services without naming the classes
 * that supply them. Most members share one convention: inputs go in by value, the method returns
 * an int, and outputs such as ids, DataSets and error text come back through ref parameters. A
 * caller therefore reads the ref string (rsErr, sErr and similar) after a call to get the message.
 * Enumerators values and the DocumentTaskRevsionData struct appear in many signatures, which ties
 * these contracts to that file. Adding or changing a member here forces every implementing class
 * to change with it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;

namespace Shared
{
    /// <summary>The explorer's services that the modules call (implemented by frmWrenchExplorer).</summary>
    public interface IExplorer
    {
        /// <summary>
        /// The DataSet is passed by ref, so the method may hand back a different instance and not
        /// only fill the caller's one. Error text goes to sErr_GetITSplit instead of an rsErr-style
        /// name.
        /// </summary>
        int GetItSplit(string vsIN, int iPFObjectType, ref DataSet oDsPFProperties2Inherit, ref string sErr_GetITSplit);
        void RefreshDesktopView();
        void OpenCR(int iObjId, int iObjectKey, string sObjNo);
        int GetViewSecurity(int iView, DataSet oDsSec, ref string rsErr);
        void SetActivegroup(int iFolderId);
        /// <summary>
        /// Takes the same parameters as the SaveGenealogyViewToCacheForCustomViews overload that
        /// follows. Error text comes back through rsErrStr.
        /// </summary>
        void SaveGenealogyViewToCache(int iObjectType, int iGenoKey, int iViewFileId, string sLoginName, ref string rsErrStr);
        void SaveGenealogyViewToCacheForCustomViews(int iObjectType, int iGenoKey, int iViewFileId, string sLoginName, ref string rsErrStr);
        /// <summary>
        /// The DataSet is passed by value, so the method can read or fill the caller's DataSet but
        /// cannot replace the caller's reference.
        /// </summary>
        void FillExplorer(System.Data.DataSet oDsAsync);
        void PlantDetails(string sPlantDescription);
        void ShowNotification(String sMessage, DataSet oDsDetails);
        /// <summary>
        /// This parameterless overload sits beside the five-argument one above; a caller selects it
        /// only by passing no arguments at all.
        /// </summary>
        void SaveGenealogyViewToCacheForCustomViews();
    }

    /// <summary>
    /// The program's services that the modules call back into: opening objects' windows, document
    /// operations, searches, ... (implemented by cInterfaceImpl; reached through Tools.oIShowObj).
    /// </summary>
    public interface IShowObjects
    {
        /// <summary>
        /// Both parameters are ref, so the method can change the id and number the caller holds.
        /// ShowFOSearch uses the same pair-of-refs shape.
        /// </summary>
        void ShowBOMSearch(ref int iBOMId, ref string sPPartNo);
        void ShowPartDetails(int iPartId);
        void ShowCRDetails(int iCRId);
        void ShowCNDetails(int iCNId);
        void CreateProcessStructureFromPartSearch(int iPartID, string sProcessExists, string sPartNo, string sPartDesc, string sUOM);
        void ViewProcessStructureDetails(int iPartID);
        void ShowFOSearch(ref int iFOId, ref string sFONo);
        void ShowActionItemDetails(int iMOMID, int iActItemId);
        void ViewBOM(int iBOMId);
        void ViewBOMDetails(int iBOMId, string sBOMNo);
        /// <summary>
        /// Bundles the predefined revision numbers into one DocumentTaskRevsionData argument, which
        /// is passed by value, so the callee works on a copy. The Add_InWBS overload further down
        /// takes the same four values as separate arguments and also takes a task revision number.
        /// </summary>
        int Add_InWBS(int iTaskID, int viOrderID, ref int riDocID, Shared.Enumerators.DocumentTaskRevsionData structDocumentTaskRevisionData, int iSelectedIndex, int iGeno, string vsDocumentNo, string vsClientDocNo, string vsVendorDocNo, string vsSheetNumber, bool IsCorrespondence, int iPreventWF, string sFilePath, ref string rsErr);
        int ShowExplorer(ref string sErr);
        void BypassTasks(string[] TaskIdsToBypass, bool bAskConfirmation, int iCalledFor);
        /// <summary>
        /// The defaults (iCtrlSettings 0, iPrefix 1) are compiled into each call site. Changing
        /// them here only affects callers once they are recompiled, and a default on the
        /// implementing method is ignored for calls made through this interface.
        /// </summary>
        void ConfigureMail(ref Shared.Tools roTools, int iAllowInternalMail, int iAllowExternalMail, int iAllowSMS, int iCtrlSettings = 0, int iPrefix = 1);
        int GetFileRepCacheDtls(ref string sErr);
        void ConsolidatedComments(int iDocID, int iRev_No);
        void MakeCacheDirty();
        /// <summary>
        /// Two StartWF overloads differ only by the trailing bAssignRequired. The five ref
        /// parameters carry results back, so callers must supply variables for all of them.
        /// </summary>
        int StartWF(DataSet oDsCopiedRows, int iOrderId, ref string sErr, ref bool bRouteSuccess, ref int iRet_Bypass, ref bool bEnableMenu);
        int StartWF(DataSet oDsCopiedRows, int iOrderId, ref string sErr, ref bool bRouteSuccess, ref int iRet_Bypass, ref bool bEnableMenu, bool bAssignRequired);
        int Get_Order(ref DataSet oDs, ref string sProjectTypeID, ref string sErr, bool bFromReport);
        bool ShowInheritRulePF(int iFolderID, ref int iGenoKey, ref int iOrderID, ref string sOrderNo, ref DataSet oDsPrsnlFldr, ref string sErr);
        void Prepare_PFPropertiesToInherit(int iFolderID,int iFolderType, ref DataSet oDsPFProperties2Inherit, ref int iDocGenoKey, ref int iOrderID, ref string sOrderNo);
        void Prepare_PFPropertiesToInherit_New(int iFolderID, int iFolderType, ref DataSet oDsPFProperties2Inherit, ref int iDocGenoKey, ref int iOrderID, ref string sOrderNo);
        /// <summary>
        /// Because Enumerators.Objects has aliases, passing Objects.Document or Objects.DOC gives
        /// the implementation the same value 0, and it cannot tell which name was used.
        /// </summary>
        int GetPersonalFolderContents(Shared.Enumerators.Objects eObjectType, int iPersonalFoderId, Shared.Enumerators.EnumExplorerView eExplorerView, ref DataSet oDsObjectItems, string sCondition, ref string rsErr);
        int CheckMandatoryCustomProperties(int iDCRId);
        /// <summary>
        /// Builds query fragments by filling sFields, sJoins, sWhere and sOrderBy through ref. The
        /// caller must pass writable strings for all four.
        /// </summary>
        int GetObjectTypeSQL(Shared.Enumerators.Objects eObjectType, int iGenoKey_OR_BOMCategory, Shared.Enumerators.EnumExplorerView eExplorerView, ref string sFields, ref string sJoins, ref string sWhere, ref string sOrderBy, ref string rsErr);
        int GetExplorerObjectDetailsNucleus(int iGenokey, NucleusEnumerators.Nucleus_Objects oObjectType, string sFilterCondition, ref string sFieldList, int iViewType, ref int iRowCount, string sCustomCharFields, ref DataSet oDsExplorer, ref string sError);
        /// <summary>
        /// The optional iPageNumber defaults to 1 and bGetCount to true, so a short call requests
        /// page 1 and a count. iRowCount comes back by ref.
        /// </summary>
        int GetObjectPersonalFolderDetailsNucleus(int iFolderID, NucleusEnumerators.Nucleus_Objects oObjectType, string sFiltercondition, ref string sFieldList, int iViewType, ref int iRowCount, string sCustomCharFields, ref DataSet oDsExplorer, ref string sError,int iPageNumber =1 ,bool bGetCount = true);
        void TaskNotification(ref Shared.Tools oTools,int iGenoKey);
        void GetPartNo(ref int iPart_ID, ref string sPartNo);
        int ShowNewBOM(int iPart_Geno_Key, DataTable oDtGenealogy, Enumerators.ObjectType Obj, bool link, bool bISsNew, ref int iBOM_ID);
        int CustomizeGenoGroups(ref Shared.Tools oTools, ref DataSet oDsViewDtls, int iObject, ref int iUpdStat, ref string sDeletedGroups, ref string sRenamedGroups, ref string sErr);
        void ShowScheduling(ref Shared.Tools oTools, int riRuleSetID, int riTaskId, int riOrderID, string rsCalledFrom);
        int DelinkDocument(int iParentId, int iChildId, int iMainIntRevNo, int iChildIntRevNo, ref string rsErr);
        int CompleteBOMOnTaskRelease(ref Shared.Tools roTools, int iBOMId, bool bCompleteSingle, ref string sBOMStatus, ref string sErr);
        /// <summary>
        /// Enumerators.BOM_Actions declares no members, so the eBOMAction argument can only be
        /// default or an int cast to the enum.
        /// </summary>
        int ReleaseBOMOnTaskRelease(ref Shared.Tools roTools, int iBOMId, Enumerators.BOM_Actions eBOMAction, ref string sBOMStatus, ref string sErr);
        void ShowNumberingOptions(ref Shared.Tools roTools, Shared.Enumerators.ObjectType eObject, ref DataSet oDsNumOpt);
        void Get_Documents(Boolean IsCalledFromTimesheet, string sOrderNumber, ref DataSet roDsDoc, ref string sErr);
        void SendDocsByMail(DataSet oDsMail, string sSub, string sMsg);
        int ValidateReleaseTransDocs(ref DataTable oDt, ref string sErr);
        int GetDocStatus(int iDocID, ref string sErr);
        int IsDocLinkedToOtherTransmittal(int iDocID, ref string sErr);
        bool IsDocLinkedToOtherObjects(int iDocID, ref string sErr);
        void ShowMultipleDocumentUI_AddEmailAsLinked(ref Shared.Tools roTools, ref int iTaskid, ref DataSet OdsMails, ref DataSet odtAttachments, ref DataSet oDsTempTask, ref int iGenoKey, ref int iAttach);
        void GetDocDetails(int iTaskid, ref int iDocId, ref Shared.Tools roTools);
        int ShowHelp(System.Data.DataSet oDsHelp, ref string sContextID);
        void ShowDownload(ref Shared.Tools oTools, DataSet voDsInfo);
        void ShowReplicationDownload(ref Shared.Tools oTools, DataSet voDsInfo);
        void ShowProjectDetails(int iOrderID, string sOrderNo, ref string sErr);
        int ViewFile(int iFileID, ref string sErr);
        void GetTaskWorkflowResources(int riWFTeamId, int riTaskId, int riTaskRevNo, bool rbDocumentTask, int riDocumentGenealogyId, int riOrderId, int riSystemId, int riAreaId, int riDoNotCalculateBudgetted, ref decimal riBudgettedCost, ref decimal riBudgettedHrs, ref decimal riTotalLeadTime, ref DataSet oDsResources, ref DataSet oDsResGrpDetails, ref DataSet oDsCopyTaskRes, ref string sErr);
        void AddResourcesToTask(int riTaskId, int riTaskRevNo, System.Data.DataSet oDsResource, ref string[] rsInsertResourceQuery, ref string rsErr);
        int ViewAssociatedDocument(int iDocID, int iAssociatedID, int iAssoicatedType, bool bCalledForOldRev, ref string sErr);
        int ShowAssoDetails(int iDocIDAsso, int iAssoicatedType, ref string rsErr);
        int Copy_Associated(int viAssociatedDocumentID, int iCheckRight, ref string rsErr);
        int Copy_Referenced(int viReferencedDocID, int viReferencedDocRevNo, ref string rsTargetPath, ref string rsErr);
        int Show(int viDocID, ref string rsErr);
        /// <summary>
        /// Overload resolution matters here. View(id, ref err) picks this method with iRevNo and
        /// iVersionNo at -1, while View(id, rev, ref err) picks the next one; the argument order of
        /// the revision number differs between the two.
        /// </summary>
        int View(int viDocID, ref string rsErr, int iRevNo = -1, int iVersionNo = -1);
        int View(int viDocID, int viRevisionNo, ref string rsErr);
        void CancelCommentingOrReview(List<int> iDocIDList);
        void ShowDocumentDetails(int iDocId, bool bExternal, DataSet oDsPassDoc, int iCalledForRcpt, int iCalledFromRoutedDocument ,int iCalledFromWorkspace ,ref string rsErr);
        int RemoveAssoicatedDocument(int iDocID, int iAssociatedID, int iAssoicatedType, ref string rsErr);
        int RemoveReferencedDocument(int iReferencedDocID, int iReferencedDocRevNo, int iDocID, int iDocRevno, ref string rsErr);
        /// <summary>
        /// This overload has no operation argument. The other CheckIn_CheckOut overload takes an
        /// Enumerators.FileOperationType, whose CHECKOUT/COUT is 0 and CheckIn/CIN is 1.
        /// </summary>
        int CheckIn_CheckOut(int iDocID, ref DataSet oDsDocs, ref string rsErr);
        void ShowDocGenoKeys(ref Shared.Tools roTools, ref string sGenoKey, ref string sDocLevels);
        void MultipleCheckIn(ref List<int> IDocList, ref string ErrorOnFailure);
        int Get_DocumentDetails(DataSet oDsInput, ref DataSet roDsDocDetails, ref int iRet, ref string rsErr);
        int CheckIn_CheckOut(int iDocID, Enumerators.FileOperationType eFileOperationType, ref DataSet oDsDocs, ref string rsErr);
        /// <summary>
        /// Copy is overloaded by what the id means. This one takes a file id plus a destination
        /// name and reports through ErrorOnFailure; the next takes a document id only.
        /// </summary>
        int Copy(int iFileID, string sDestinationFileName, ref string ErrorOnFailure);
        int Copy(int viDocID, ref string rsErr);
        int CopyOutWorkspace(int viDocID, int iCategory, ref string rsErr);
        void ShowItemDetails(int iBomId, ref string sErr);
        int Show(int viDocID, DataSet voDsWorkspace, bool vbCallFromTask, ref string rsErr);
        /// <summary>
        /// One of several ShowDocumentDetails overloads. This one returns an int and a move status
        /// through riMoveUpDownStatus, with revision and version defaulting to -1. The others
        /// return void and take either seven arguments or only an Int32 id.
        /// </summary>
        int ShowDocumentDetails(int viDocID, ref int riMoveUpDownStatus, ref string rsErr,int iRevNo = -1, int iVersioNo = -1);
        /// <summary>
        /// oPanel is an optional Windows Forms Panel defaulting to null, so callers without a panel
        /// can leave it out. sSourcePath comes back by ref.
        /// </summary>
        int OpenSaveDocuments(int iFileId, string sTargetPath, int iObjId, int iAssoType, ref string sSourcePath, ref string rsErr,Panel oPanel=null);
        int ShowWorkflowforAutoVue(int iDocID, ref string rsErr);
        void HandleCheck_In_Out(int iDocID, ref bool bCheckOutCancelled);
        void ReplaceDoc_AutoVue(int iDocID, ref bool bReplaceCancelled);
        int PromptAndSentDocTask(int iDocId, bool bPrompt, ref string sErr);
        /// <summary>
        /// iPromptToSend is an int whose default is
        /// (int)Enumerators.DBObjects.AssoDocStatus.Prompt, that is 1. The other
        /// AddAssociatedDocument overload takes a ref DataSet and returns a file path instead.
        /// </summary>
        int AddAssociatedDocument(int iDocId, int iAssoType, DataSet oDsAssoSchema, ref string rsErr, int iPromptToSend = (int)Enumerators.DBObjects.AssoDocStatus.Prompt);
        void GetAssociatedSchema(ref DataSet oDsAssoSchema, ref string sErr);
        int Replace_Doc(int viDocID, ref DataSet roDs, ref string rsErr);
        void ReplaceAssoDoc(int iLnkObjId, int iAssoDocID, string sLCSRevNO, string sUsrRevNo, int iAssoVerNo, bool bReplace, ref Shared.Tools roTools);
        void ShowAssoDetails(int iDocIDAsso, ref string sErr);
        /// <summary>
        /// eViewerSetting takes Enumerators.ControlSettings.ViewerSettings (PDF 0, HTML 1, Maximize
        /// 2). The resulting path comes back in sPath.
        /// </summary>
        int PRevViewDocuments(int iDocID, int iRevNo, int iVerNo, Shared.Enumerators.ControlSettings.ViewerSettings eViewerSetting, ref string sPath, ref DataSet oDsErr, ref string rsErr);
        /// <summary>
        /// bSelMultiple defaults to false. The second Get_WFTeam overload drops it and instead
        /// takes bNonTransWFTOnly, bCanChangeWFName and a design name.
        /// </summary>
        int Get_WFTeam(ref DataSet oDsSearch, int iCalledFrom, ref bool bDocument, ref string sErr, int iWFTeamId, bool bSelMultiple=false);
        int Get_WFTeam(ref DataSet oDsSearch, int iCalledFrom, ref bool bNonTransWFTOnly, bool bCanChangeWFName, ref string sErr, string sDesignName, int iWFTeamId);
        int Get_WfDesgin(ref DataSet oDsDesign, bool bNonTransWF, ref string sErr);
        int AssignWF(ref DataTable oDtObjects, string sObjType, ref int iWFTeam_id, int iOrderID, int iSystem, int iArea, bool bForMulti, bool bShowExtStages, ref bool bBypassOnStartWorkFlow, ref string sErr);
        /// <summary>
        /// This BulkRoute reports per-row failures in oDsErrors_Route and overall text in
        /// sErr_RouteTask. The enum-typed overload further down returns oDsErrors and ErrorMsg
        /// instead.
        /// </summary>
        int BulkRoute(ref DataSet oDsRoutingData, string sObject, ref DataSet oDsErrors_Route, ref string sErr_RouteTask);
        int PreviewAssoDocument(int viAssociatedDocumentID, Shared.Enumerators.ControlSettings.ViewerSettings eViewerSetting, ref string sTargetPath, ref string rsErr);
        int ShowCustomerWorkspace(DataSet voDsTaskWSDetails, ref string rsEr);
        int BulkAttachAssociatedDoc(DataTable voDtObjectDetails, string vsObjectType, int viLoadFrom, int viAssoType, ref string rsErr);
        int GetTeamId(int iObjId, string sObjType, ref int riWfTeamId, ref string rsErr);
        void ShowCRFromDocUsageInfo(int iCRId, string sCrNo, ref Shared.Tools roTools);
        void ShowCNFromDocUsageInfo(int iCNId, string sCnNo, ref Shared.Tools roTools);
        int SendExternalMail(int iMail_ID, ref string sErr);
        int UserInAdminGroup(ref bool bIsAdminGrp, ref string ErrorOnFailure);
        string ViewReasonRevise();
        void ViewReviseHistory(int iWBS_ID, DataSet oDsReviseDtls, bool bOnlyHistory);
        void ShowMultipleHelpWindow(string sMessage, DataSet oDsHelp, string UIFrom, bool bNoChoice, ref string s_YesNO);
        void SelectTaskGenealogy(ref Shared.Tools roTools, ref string rsGeno, ref string rsTskLevels, bool rIsSingle, ref bool bCancelled);
        int SetRuleset(int iTaskId, ref Shared.Tools oTools, ref string sErr);
        void AddComment(int iComment, int iDocId);
        int AssignDocumentGenealogyintoTask(int iTaskId, ref string sErr);
        int ViewSpector(int iDocID,int iRev,ref string sErr);
        void ViewSpecter(ref DataSet oDsSpecter, ref bool bOK);
        int SentTask(int iTaskId, ref string sErr);
        void ShowCompareDashBoard(ref Shared.Tools roTools, int iWBS_ID, int iSourceValue, int iDestinationValue, int iOrderId);
        /// <summary>
        /// bKeepCo_Status is an array passed by value, but the callee still reaches the caller's
        /// array. Any element it writes is therefore seen by the caller.
        /// </summary>
        void ShowCheckinComments_Form(ref Shared.Tools roTools, ref DataSet roDs, int viDocID, DataSet oDsXrefSet, DataSet oDsNucleusDoc, int iOrderID, ref string sCheckoutPath_DT, ref DataSet coDs_DT, ref bool bReplaceCancelled, int iCheck, ref DataTable oDtCheckinDetails, bool[] bKeepCo_Status /* For caching check in/out window settings set by the user in the user settings interface */);
        void ShowCheckOutComments_Form(ref Shared.Tools roTools, ref DataSet roDs, int viDocID, bool bChkOutWindowCache_Status /* For caching check in/out window settings set by the user in the user settings interface */, ref DataSet coDs_DT, ref DialogResult DialogResult_ref);
        void TimesheetCustomizationView(ref Shared.Tools roTools, ref string sViewName, ref int iViewID);
        void UnHideWorkspaceDetails(ref Shared.Tools roTools, int iModValue);
        void SetWSPreviewCancel();
        /// <summary>
        /// Three Login overloads exist. This one uses a password only; the next adds sOTP and
        /// iUserId; the third takes sOTP with no password and returns no iActionFlag. All of them
        /// return the token, login id and language by ref.
        /// </summary>
        int Login(int iServerID, string sLoginName, string sPassword, string sWorkStationId, string sWorkStationName, ref string sToken, ref string sLoginId, ref int iActionFlag, ref string sLanguage, ref string rsError);
        int Login(int iServerID, string sOTP, int iUserId, string sLoginName, string sPassword, string sWorkStationId, string sWorkStationName, ref string sToken, ref string sLoginId, ref int iActionFlag, ref string sLanguage, ref string rsError);
        int Login(int iServerID, string sOTP, string sLoginName, string sWorkStationId, string sWorkStationName, ref string sToken, ref string sLoginId, ref string sLanguage, ref string rsError);
        int Logout(string sToken, ref string rsError);
        /// <summary>
        /// DateTime is a struct, so it is passed by ref here to let the method return a new time
        /// into the caller's variable.
        /// </summary>
        int GetNextIdleTime(ref System.DateTime dNextIdleTime, ref string sServiceError);
        /// <summary>
        /// bFromExplorer defaults to false. ObjectIdColumnName names the column of
        /// SelectedObjectInfo that holds the ids, and ObjectsSent, ErrorMsg and oDsErrors come back
        /// by ref.
        /// </summary>
        int BulkRoute(Shared.Enumerators.Objects ObjectType, DataSet SelectedObjectInfo, string ObjectIdColumnName, bool SendTaskForDocument, bool ExcludeNoWfObjects, bool AssignWfForNoWfObjects, ref bool ObjectsSent, ref string ErrorMsg, ref DataSet oDsErrors, bool bFromExplorer = false);
        int GetWorkSpcaeData(Shared.Enumerators.Objects ObjectType, string CommaSeperatedObjectIds, bool InCurrentStageUsersWS, ref DataSet WorkspaceData, ref string ErrorMsg);
        int AddReferencedDocument(DataSet oDsDocSelected, int ReferenceType, ref bool bReferenceAdded, ref string sErr);
        int AssignWorkflowToObjects(int iOrderID, int iDocSystemCodeId, int iDocAreaCodeId, int iGenoKey, ref int iTeamID, ref string sWorkflowTeam, ref bool bGuidedorUnguided, bool bShowExtenalStage, int iAddDocUi, ref int iDefaultMail, ref string sApproveType, ref DataSet oDsPreUsersInfo, ref DataSet oDsMFUsers, ref DataSet oDsmailInfo, ref DataTable oDtRes, ref bool bBypassOnStartWf, ref string sErr);
        int ShowExportTemplate(int iExportTmpltObjectType, ref string sErr);
        int ShowTemplateSelecter(int iExportTmpltObjectType, ref DataSet oDsTemplateFields, ref bool bChooseCols, ref bool bBasic, ref string sFilePath, ref int iGenoKey, ref string sErr);
        int DocWorkflowValidation(Shared.Enumerators.Objects ObjectType, ref System.Data.DataTable SelectedObjectInfo, ref string sType);
        void SelectOriginName(int OriginTypeId, ref string OriginName, ref string OriginNameCode);
        int GetRevisionSeriesDetailsForDocument(int iRevSeriesId, ref System.Data.DataSet oDsRevSeries, ref string sErr);
        /// <summary>
        /// Get_Documents has three overloads with similar arguments: (bool, string, ref DataSet,
        /// ref string) returning void, this one with two bools before the error string, and one
        /// with a single bool after it. Argument order decides which is called.
        /// </summary>
        int Get_Documents(ref System.Data.DataSet roDs, bool bMultiple, bool bCorrespondence, ref string rsErr);
        int Get_TaskName(ref System.Data.DataSet oDsTask, ref string sErr);
        /// <summary>
        /// eDocType defaults to NucleusEnumerators.Document.DocumentType.DOCUMENT. The new file's
        /// id returns in riFileID.
        /// </summary>
        int Add_File(ref int riFileID, string vsFilePath, ref string rsErr, Shared.NucleusEnumerators.Document.DocumentType eDocType = Shared.NucleusEnumerators.Document.DocumentType.DOCUMENT);
        int AddComments(ref string sComm, ref string sErr, bool bFromCP, bool bRemarks);
        int AddAssociatedDocument(ref DataSet oDsPassedDetails, int iDocumentID, int iOrderID, ref string sFilePath, ref string sErr);
        int CreateWrenchDriveSecurityFlag(int iObjectId, Shared.NucleusEnumerators.Nucleus_Objects oObjectType, int iOrder_id, Shared.NucleusEnumerators.Utilities.WrenchDriveSecurityOperation oOperation, string sLoginName, string sRemark);
        int PromptToCacheStampingWFStageDetails(ref int iStages, ref string sErr);
        /// <summary>
        /// scFileList defaults to null, so callers that have no file list can leave it out.
        /// </summary>
        void ShowNewCorrespondence(int iFolderID, int iGenoKey, int iCallingFromExplore, bool bGenoFromPFExist, int iOrderID, string sOrderNo, bool bOrderFromPFExist, int CallingFromWorksspace, System.Collections.Specialized.StringCollection scFileList = null);
        void WBSGenerateTemplate(ref Shared.Tools roTools, int iWBSId, ref bool bChooseCols, ref bool bOk, ref bool bBasic, ref System.Data.DataSet oDsTemplateFields);
        /// <summary>
        /// The operation arrives as a plain int rather than an enum. bReferenceDocOperation
        /// defaults to true.
        /// </summary>
        void ReferenceDocumentOperations(ref System.Data.DataSet oDsRefDtls, int eOperations, ref string sErr, bool bReferenceDocOperation = true);
        /// <summary>
        /// ICorrespondence declares FileInUse with the same signature, so a class implementing both
        /// interfaces can satisfy both with one public method.
        /// </summary>
        bool FileInUse(string path);
        int GetRestrictedFileTypes(ref System.Data.DataSet oDsSelFileType, int iObjectId, Shared.NucleusEnumerators.Document.Objects ObjectType, Shared.NucleusEnumerators.Document.ObjectSubType ObjectSubType, ref string rsErr);
        int ShowDetailErrorGrid(System.Data.DataSet oDsError, string sError,string sErrMsg);
        void ShowWFteam(int ICalledFrom,ref System.Data.DataSet oDsSearch);
        void ShowWFteamMultiple(int ICalledFrom, ref System.Data.DataSet oDsSearch,string sWFT_IDs);
        void ShowErrorGrid(System.Data.DataSet oDsError, string sError);
        void ShowTransmittal(int iTransID);
        /// <summary>
        /// iCalledFor defaults to -1.
        /// </summary>
        void ShowDocSubmittal(int iSubmittalID, int iCalledFor = - 1);
        void CallMailTransmittalUI(int iDocID,string sOrderid);
        void ShowTransmittal(int iTransID, bool blCreateCopy);
        /// <summary>
        /// eCallFrom is Enumerators.Transmittal.UICalledFrom, whose only named value is
        /// Document_Grid (0). bRfrshWSByTransRelease returns by ref.
        /// </summary>
        void ShowTransmittalFrmWS(bool bIsFrmWS, string sOrderId, string sOrderNo, System.Data.DataSet oDsWSDocDetails, int iTransCategory, string sTransType, string sTransTypeId, ref bool bRfrshWSByTransRelease,int iMode, Shared.Enumerators.Transmittal.UICalledFrom eCallFrom);
        void ShowDocumentDetails(Int32 iDocId);
        /// <summary>
        /// ICorrespondence.AddCorrespondence has the same parameters except the trailing optional
        /// scFileList.
        /// </summary>
        int Add(Int32 viOrderID, ref Int32 riDocID, ref Int32 riWorkflowStarted,bool IsCorrespondence, ref System.Data.DataSet oDsCorDet,int iGroupCorMailId, int iParentCorMailId, ref string sGroupCaption, int iMailDirection, int iGenoKey, ref int Mail_ID,int iParentDoc_id, string sDocNo, ref string rsErr, System.Collections.Specialized.StringCollection scFileList = null);
        int CreateAtomDownloadLink(string sFileIds,string sError,int iObject_Type, string sObjectIds, DataSet oDsObjectDetails);
        /// <summary>
        /// Takes the four predefined revision values as separate arguments, whereas the other
        /// Add_InWBS overload takes them as one DocumentTaskRevsionData. This one also takes
        /// iTaskRevNo and the correspondence arguments.
        /// </summary>
        int Add_InWBS(Int32 iTaskID, Int32 iTaskRevNo, Int32 viOrderID, ref Int32 riDocID, Int32 iPredefined_RevisionNo,Int32 iPredefined_MajorNumber,Int32 iPredefined_MinorNumber, string sPredefined_UserRevisionNumber, bool IsCorrespondence, int iPreventWF, ref System.Data.DataSet oDsCorDet,int iGroupCorMailId, int iParentCorMailId, ref string sGroupCaption, int iMailDirection, int iGenoKey, ref int MailID, int iParentDoc_id, string sDocNo, ref string rsErr);
        int AddCorrespondenceLevel(int iOrderid, ref int IDocID, int iParentMailId, int iGroupMailId, string sGroupCaption, int imailDirection, int iGeno_key,ref int MailID,int iParentId, string sDocNo, ref string rsErr);
        /// <summary>
        /// ICorrespondence.AddExistingReply has this same parameter list, including the optional
        /// oDsCorrId defaulting to null.
        /// </summary>
        int AddExisitingCorrespondenceReply(string sDoc_ID, ref string sErr, DataSet oDsCorrId = null);
        int Get_Documents(ref System.Data.DataSet roDs, ref string rsErr, bool bAllowMultiSelection);
        int AddExisitingCorrespondenceReply(int iDoc_ID, int iMail_ID, int iParentMailId, int iGroupMailId, string sGroupCaption, int iObject_type, int iObject_ID, ref DataSet oDsReply, ref string sErr);
        /// <summary>
        /// ICorrespondence.AddCorrespondenceReply has exactly this signature, so one public method
        /// can implement both.
        /// </summary>
        int AddCorrespondenceReply(int iDoc_ID, int iMail_ID, int iParentMailId, int iGroupMailId, string sGroupCaption, int iObject_type, int iObject_ID,int iObjRevNo, ref string rsErr);
        void ShowCorrespondence(int iDoc_ID);
        void ShowCorrespondence(DataSet oDsRef, int iGeno_Key,ref int iDoc_ID);
        int ShowMOM(int iMOM_ID, ref Shared.Tools roTools, ref string rsError);
        void ShowTaskDetails(int iTaskId, int iOperationMode);
        void ShowBOMDetails(int iBOMId,string sObjNo);
    }

    /// <summary>The correspondence services that the modules call (implemented by cCorrInterImpl; Tools.oICorrObj).</summary>
    public interface ICorrespondence
    {
        /// <summary>
        /// Same signature as IShowObjects.ShowErrorGrid; String and string are the same type.
        /// </summary>
        void ShowErrorGrid(DataSet oDsError, String sError);
        void ShowEmailSignature(string sLoginName, bool bUserMaster);
        int AddExistingReply(string sDoc_ID, ref String sErr, DataSet oDsCorrId = null);
        int AddExistingReply(int iDoc_ID, int iMail_ID, int iParentMailId, int iGroupMailId, string sGroupCaption, int iObject_type, int iObject_ID, ref DataSet oDsReply, ref string sErr);
        int AddCorrespondenceReply(int iDoc_ID, int iMail_ID, int iParentMailId, int iGroupMailId, string sGroupCaption, int iObject_type, int iObject_ID, int iObjRevNo, ref string rsErr);
        /// <summary>
        /// Differs from IShowObjects' Get_Documents(ref DataSet, ref string, bool) only by lacking
        /// the bool, so the two cannot share one implementation.
        /// </summary>
        int Get_Documents(ref DataSet roDs, ref string rsErr);
        int ShowExplorer(ref string sErr);
        int AddCorrespondence(int viOrderID, ref int riDocID, ref int riWorkflowStarted, bool IsCorrespondence, ref DataSet oDsCorDet, int iGroupCorMailId, int iParentCorMailId, ref string sGroupCaption, int iMailDirection, int iGenoKey, ref int Mail_ID, int iParentDoc_id, string sDocNo, ref string rsErr);
        int AddCorrespondenceLevel(int iOrderid, ref int IDocID, int iParentMailId, int iGroupMailId, string sGroupCaption, int imailDirection, int iGeno_key, ref int MailID, int iParentId, string sDocNo, ref string rsErr);
        /// <summary>
        /// Mirrors the IShowObjects Add_InWBS that takes a DocumentTaskRevsionData, and also
        /// carries iTaskRevNo and the correspondence arguments of the other overload.
        /// </summary>
        int Add_InWBS(int iTaskID, int iTaskRevNo, int viOrderID, ref int riDocID, Enumerators.DocumentTaskRevsionData structDocumentTaskRevisionData, bool IsCorrespondence, int iPreventWF, ref DataSet oDsCorDet, int iGroupCorMailId, int iParentCorMailId, ref string sGroupCaption, int iMailDirection, int iGenoKey, ref int MailID, int iParentDoc_id, string sDocNo, ref string rsErr);
        int LoadCorrespondenceDetails(int iDocid, int iFromWksp, DataSet oDsDetails, ref int iSend, int iCalledForRcpt, ref String sErr);
        void ShowCustomMsg(ref string sReturn);
        bool FileInUse(string path);
        /// <summary>
        /// isCalledForGenerateTempalate defaults to false and oDsBulkCopyOut to null, so a plain
        /// copy-out call passes only the first two arguments.
        /// </summary>
        void showCopyCompleted(int iCopyOut, string sTargetPath, bool isCalledForGenerateTempalate = false, DataSet oDsBulkCopyOut = null);
    }
}
