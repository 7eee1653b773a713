/*
 * Publishes the personal folder chosen in the explorer tree to users, groups and projects, and
 * withdraws any entries the user removed. It takes the folder id from the tree, checks the publish
 * right, then fetches the folder's current users, groups, projects and restricted origins from
 * PersonalFolder/GetPersonalFolderDetails. It pads and copies those tables and marks their rows,
 * then hands them to frmPublishPF for editing. After OK, it builds a PUBLISH request from the
 * edited tables and posts it first. Then it builds an UNPUBLISH request by comparing the server's
 * untouched lists in coDsResult with the edited tables, and posts that. The method shares oTools,
 * iAutoPublish, RN_FolderId, bPublishPF, oDsSmartFolderList and ioObjectID with the rest of the
 * form.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraTreeList.Nodes;

using WMsg;
using Shared;
using WSecurity;
using Nucleus_GateWay;
using Nucleus_GateWay.Utilities;
using Nucleus_GateWay.PersonalFolder;

namespace WelleRa
{
    public partial class frmWrenchExplorer :  Form, Shared.IExplorer
    {
        /// <summary>
        /// Loads the current sharing list of the selected personal folder, lets the user edit it in
        /// frmPublishPF, then posts the additions and kept entries to PersonalFolderPublish and the
        /// removals to PersonalFolderUnPublish. Any exception ends up in the catch below, which
        /// logs it and shows its message.
        /// </summary>
        private void publishPF()
        {
            // One request object serves both posts. Its Token and personalfolder list are set
            // again before each build, so the unpublish request does not carry the publish
            // entries.
            PersonalFolderPublishRequest coPfPublishRequest = new PersonalFolderPublishRequest();
            // Holds the response of whichever post ran last. The publish response is replaced by
            // the unpublish response once both have been checked.
            PersonalFolderReponse coPFReponse = new PersonalFolderReponse();
            // Replaced with a fresh instance before each request is built, so the publish and
            // unpublish headers and entry lists never mix.
            Nucleus_GateWay.PersonalFolder.PersonalFolder coPersonalfolder = new Nucleus_GateWay.PersonalFolder.PersonalFolder();
            // Scratch entry. A new instance is created for every row before it is added, so each
            // list element is a separate object and later assignments do not change earlier
            // entries.
            Nucleus_GateWay.PersonalFolder.PersonalFolderPublish coPfPublishtemp = null;
            DataSet lDsUserTemp = new DataSet();
            DataSet lDsGroupTemp = new DataSet();
            // These four datasets start with no tables. After the dialog closes, they are replaced
            // by the form's coDsUser, coDsGroup, coDsProject and coDsRestrictedOrgin.
            DataSet lDsUser = new DataSet();
            DataSet lDsGroup = new DataSet();
            DataSet lDsProject = new DataSet();
            DataSet lDsGroupDeletedUsers = new DataSet();
            DataSet lDsRestrictedOrgin = new DataSet();
            // lDsRestrictedOrgin and lDsRestrictedOrigin are separate sets despite the
            // near-identical names. The first holds the edited origin list that the dialog
            // returns, and the second receives the dialog's oDsDeleted.
            DataSet lDsRestrictedOrigin = new DataSet();
            DataSet lDsDeletedProject = new DataSet();

            // The folder id feeds the details request, the oDsSmartFolderList lookup,
            // IsRecycleBinType and the FOLDER_ID of both the publish and unpublish headers.
            int iFolderId = 0;

            ArrayList alTemp = new ArrayList();

            string sMessage = string.Empty;
            string[] sArray = new string[4];
            // Stays -1 only when nothing is selected. A selected node whose IS_PUBLISHED_FOLDER
            // does not parse leaves 0, because TryParse sets its out value to 0 on failure.
            int iRedIcon = -1;
            int pId = 0;
            string sRNFolderName = string.Empty;
            DataRow[] lastRow = null;
            DataSet lDs = new DataSet();
            DataSet lDsRecycle = new DataSet();
            string[] sArry = null;
            int iRowCount = 0;
            int iRowCounter = 0;
            int iRowToProcess = 0;
            // A single cWebAPI instance built over oTools does all three posts and the
            // DataList-to-DataSet conversion.
            cWebAPI coWebApiEntry = new cWebAPI(ref oTools);
            // Filled only when the details fetch succeeds. If the fetch fails without error text,
            // it stays an empty DataSet with no tables, so the table-count checks in the removal
            // pass find nothing and no removal entries are built.
            DataSet coDsResult = new DataSet();
            // selRows is reused: first for the users to publish, then for the users to withdraw.
            // It is set to null before each use.
            DataRow[] selRows = null;
            DataRow[] selOriginRows = null;
            // Everything below runs inside this try, including the server error texts that are
            // rethrown as exceptions. A failure at any step therefore stops the method and reaches
            // the catch at the end.
            try
            {
                // Reset on every call, so both iAutoPublish != 1 branches below run on this path.
                iAutoPublish = 0;
                // Only the first selected node is read. With several nodes selected, the rest are
                // ignored.
                if (xtlExplorer.Selection.Count > 0)
                {
                    // TryParse leaves 0 when the value does not parse, and with no selection the
                    // id stays 0. Either way the folder is not refused by the check below.
                    Int32.TryParse(xtlExplorer.Selection[0]["GENO_KEY"].ToString(), out iFolderId);
                    Int32.TryParse(xtlExplorer.Selection[0]["PARENT_GENO_KEY"].ToString(), out pId);
                    sRNFolderName = xtlExplorer.Selection[0]["LEVEL_CODE"].ToString();
                    // IS_PUBLISHED_FOLDER is parsed into iRedIcon, which keeps -1 when there is no
                    // selection.
                    Int32.TryParse(xtlExplorer.Selection[0]["IS_PUBLISHED_FOLDER"].ToString(), out iRedIcon);

                }
                // Folder keys below -8 are refused before any security check or server call is
                // made.
                if (iFolderId < -8)
                {
                    // Warns with M_2593 and leaves before the security object is created.
                    MessageBox.Show(MsgManager.GetMessage("M_2593"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }


                // The security check runs on ioObjectID and the login name, not on the folder id
                // read above.
                CSecurity oCSecurity = new CSecurity(ref oTools);
                bool bCheck = false;
                // The rights check runs before anything is fetched. A user who lacks
                // PublishPersonalFolder sees M_4905 and nothing is sent to the server.
                bCheck = oCSecurity.SM_CheckSecurity(NucleusEnumerators.Nucleus_Objects.Personal_Folder, ioObjectID, oTools.LoginName, CSecurity.SecurityAccess.PublishPersonalFolder, ref sMessage);
                if (!bCheck)
                {
                    MessageBox.Show(MsgManager.GetMessage("M_4905"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
                // iAutoPublish was set to 0 at the top, so this block always runs here.
                if (iAutoPublish != 1)
                {
                    TreeListNode xtlFocusedNode = xtlExplorer.FocusedNode;
                    string PFolderName = string.Empty;
                    string PFolderCode = string.Empty;
                    // The RN_FolderId field is cleared on every call. No step after this in the
                    // method assigns it again.
                    RN_FolderId = 0;
                    int iPFolderPId = 0;
                    // Both category values stay -1 when no node is focused. With a focused node, a
                    // value that fails to parse becomes 0.
                    int iOBJECT_CATEGORY = -1;
                    int iOBJECT_SUB_CATEGORY = -1;
                    // Without a focused node, no details are fetched. The edit tables stay empty
                    // and the dialog opens with whatever frmPublishPF builds from them.
                    if (xtlFocusedNode != null)
                    {
                        // The focused node overrides the id taken from the selection. From here
                        // on, iFolderId comes from the focused node whenever one exists.
                        Int32.TryParse(xtlFocusedNode.GetValue("GENO_KEY").ToString(), out iFolderId);
                        Int32.TryParse(xtlFocusedNode.GetValue("PARENT_GENO_KEY").ToString(), out iPFolderPId);
                        Int32.TryParse(xtlFocusedNode.GetValue("OBJECT_CATEGORY").ToString(), out iOBJECT_CATEGORY);
                        Int32.TryParse(xtlFocusedNode.GetValue("OBJECT_SUB_CATEGORY").ToString(), out iOBJECT_SUB_CATEGORY);
                        //Get Personal Folder Record
                        DataRequest poRequest = new DataRequest();
                        DataResponse poResponse = new DataResponse();
                        poRequest.Token = oTools.sToken;
                        poRequest.objectProperties = new List<ObjectProperty>();
                        // FOLDER_ID holds the focused node's id, which has just replaced the id
                        // from the selection.
                        poRequest.objectProperties.Add(new ObjectProperty() { PROPERTY = "FOLDER_ID", PROPERTY_VALUE = iFolderId });
                        // Only the USER, GROUP, MASTER and TASK properties are requested. The code
                        // below reads tables 0 to 3 as users, groups, projects and restricted
                        // origins, in that order.
                        poRequest.objectProperties.Add(new ObjectProperty() { PROPERTY = "PERSONAL_FOLDER_PROPERTIES", PROPERTY_VALUE = new List<int>() { (int)PersonalFolderProperties.USER, (int)PersonalFolderProperties.GROUP, (int)PersonalFolderProperties.MASTER, (int)PersonalFolderProperties.TASK } });
                        // FETCH_MODE is sent as NORMAL on every call.
                        poRequest.objectProperties.Add(new ObjectProperty() { PROPERTY = "FETCH_MODE", PROPERTY_VALUE = (int)FetchModes.NORMAL });
                        // The response is a DataResponse whose DataList is turned into tables
                        // below. Success is judged only by its first ProcessDetails entry.
                        poResponse = coWebApiEntry.Post<DataRequest, DataResponse>("PersonalFolder/GetPersonalFolderDetails", poRequest);
                        // An empty token in the response is taken to mean the session has expired.
                        // The code logs in again once and resends with the new token. If Relogin
                        // does not return 1, the first response is kept and checked below.
                        if (poResponse != null && poResponse.Token.ToString().Length == 0)
                        {
                            string sNewToken = string.Empty;
                            // Relogin returns 1 on success. The retry reads the token from
                            // oTools.sToken, not from the sNewToken value filled by ref.
                            int iOutput = oTools.Relogin(ref sNewToken);
                            if (iOutput == 1)
                            {
                                poRequest.Token = oTools.sToken;
                                poResponse = coWebApiEntry.Post<DataRequest, DataResponse>("PersonalFolder/GetPersonalFolderDetails", poRequest);
                            }

                        }
                        // Only ProcessDetails[0] decides success. Any later entries are ignored on
                        // this branch.
                        if (poResponse.ProcessDetails[0].ProcessStatus == (int)ProcessStatus.SUCCESS)
                        {

                            // The tables are read by position: 0 users, 1 groups, 2 projects, 3
                            // restricted origins. Each block below runs only when the set has that
                            // many tables, so a shorter result leaves the later edit tables empty.
                            coDsResult = coWebApiEntry.ConvertDataListToDataSet(poResponse.DataList);
                            // User
                            if (coDsResult != null && coDsResult.Tables.Count > 0)
                            {
                                // An empty table may arrive without its columns. They are added
                                // here because the dialog and the later Select filters refer to
                                // these names, and DataTable.Select throws on an unknown column.
                                if (coDsResult.Tables[0].Rows.Count == 0)
                                {
                                    // The padding happens only when the table has no rows. A table
                                    // that has rows is used with the columns the server sent.
                                    // CAN_MANAGE and USER_ID are typed int, so a filter such as
                                    // USER_ID =12 compares numbers.
                                    if (!coDsResult.Tables[0].Columns.Contains("LOGIN_NAME"))
                                    {
                                        coDsResult.Tables[0].Columns.Add("LOGIN_NAME", typeof(string));
                                    }
                                    if (!coDsResult.Tables[0].Columns.Contains("USER_NAME"))
                                    {
                                        coDsResult.Tables[0].Columns.Add("USER_NAME", typeof(string));
                                    }
                                    if (!coDsResult.Tables[0].Columns.Contains("ROW_STATUS"))
                                    {
                                        coDsResult.Tables[0].Columns.Add("ROW_STATUS", typeof(string));
                                    }
                                    if (!coDsResult.Tables[0].Columns.Contains("CAN_MANAGE"))
                                    {
                                        coDsResult.Tables[0].Columns.Add("CAN_MANAGE", typeof(int));
                                    }
                                    if (!coDsResult.Tables[0].Columns.Contains("USER_ID"))
                                    {
                                        coDsResult.Tables[0].Columns.Add("USER_ID", typeof(int));
                                    }
                                }
                                // A copy is edited, not the table itself. coDsResult has to keep
                                // the server's original list, because the removal pass compares
                                // against it.
                                lDsUser.Tables.Add(coDsResult.Tables[0].Copy());
                                // For an empty table, ROW_STATUS already exists from the padding
                                // above. This adds it when the server sent rows without that
                                // column.
                                if (!lDsUser.Tables[0].Columns.Contains("ROW_STATUS"))
                                {
                                    lDsUser.Tables[0].Columns.Add("ROW_STATUS", typeof(string));
                                }
                                for (int iCounter = 0; iCounter < lDsUser.Tables[0].Rows.Count; iCounter++)
                                {
                                    // Every row loaded from the server is marked "O". The later
                                    // filters read 'A' as added and 'D' as removed. Any row still
                                    // marked "O" is re-sent as published.
                                    lDsUser.Tables[0].Rows[iCounter]["ROW_STATUS"] = "O";
                                }
                            }
                            // Group
                            if (coDsResult != null && coDsResult.Tables.Count > 1)
                            {
                                // GROUP_CODE is typed int so the later GROUP_CODE =n filter
                                // compares numbers when the table arrived empty.
                                if (coDsResult.Tables[1].Rows.Count == 0)
                                {
                                    if (!coDsResult.Tables[1].Columns.Contains("GROUP_CODE"))
                                    {
                                        coDsResult.Tables[1].Columns.Add("GROUP_CODE", typeof(int));
                                    }
                                    if (!coDsResult.Tables[1].Columns.Contains("GROUP_DESC"))
                                    {
                                        coDsResult.Tables[1].Columns.Add("GROUP_DESC", typeof(string));
                                    }
                                    if (!coDsResult.Tables[1].Columns.Contains("ROW_STATUS"))
                                    {
                                        coDsResult.Tables[1].Columns.Add("ROW_STATUS", typeof(string));
                                    }
                                    if (!coDsResult.Tables[1].Columns.Contains("CAN_MANAGE"))
                                    {
                                        coDsResult.Tables[1].Columns.Add("CAN_MANAGE", typeof(int));
                                    }
                                }
                                // The group copy gets the same "O" marking. Removed groups are
                                // found later by their absence from this table, not by a 'D'
                                // status.
                                lDsGroup.Tables.Add(coDsResult.Tables[1].Copy());
                                // The copy gets ROW_STATUS even if the server table had rows
                                // without it, because the group rows are marked next.
                                if (!lDsGroup.Tables[0].Columns.Contains("ROW_STATUS"))
                                {
                                    lDsGroup.Tables[0].Columns.Add("ROW_STATUS", typeof(string));
                                }
                                for (int iCounter = 0; iCounter < lDsGroup.Tables[0].Rows.Count; iCounter++)
                                {
                                    lDsGroup.Tables[0].Rows[iCounter]["ROW_STATUS"] = "O";
                                }
                            }

                            // Project
                            if (coDsResult != null && coDsResult.Tables.Count > 2)
                            {
                                // The project table gets no CAN_MANAGE column, and its publish
                                // entries carry no CAN_MANAGE property either.
                                if (coDsResult.Tables[2].Rows.Count == 0)
                                {
                                    if (!coDsResult.Tables[2].Columns.Contains("ORDER_ID"))
                                    {
                                        coDsResult.Tables[2].Columns.Add("ORDER_ID", typeof(int));
                                    }
                                    if (!coDsResult.Tables[2].Columns.Contains("ORDER_NO"))
                                    {
                                        coDsResult.Tables[2].Columns.Add("ORDER_NO", typeof(string));
                                    }
                                    if (!coDsResult.Tables[2].Columns.Contains("ORDER_DESCRIPTION"))
                                    {
                                        coDsResult.Tables[2].Columns.Add("ORDER_DESCRIPTION", typeof(string));
                                    }
                                    if (!coDsResult.Tables[2].Columns.Contains("ROW_STATUS"))
                                    {
                                        coDsResult.Tables[2].Columns.Add("ROW_STATUS", typeof(string));
                                    }
                                }
                                lDsProject.Tables.Add(coDsResult.Tables[2].Copy());
                                // IS_ORIGIN_RESTRICTED exists only on the copy that goes to the
                                // dialog. coDsResult's project table never gets it.
                                if (!lDsProject.Tables[0].Columns.Contains("IS_ORIGIN_RESTRICTED"))
                                {
                                    lDsProject.Tables[0].Columns.Add("IS_ORIGIN_RESTRICTED", typeof(int));
                                }
                                for (int iCounter = 0; iCounter < lDsProject.Tables[0].Rows.Count; iCounter++)
                                {
                                    // Every project loaded from the server is flagged
                                    // IS_ORIGIN_RESTRICTED = 1 before the dialog opens.
                                    lDsProject.Tables[0].Rows[iCounter]["IS_ORIGIN_RESTRICTED"] = 1;

                                }
                            }

                            // Restrcited Origin
                            if (coDsResult != null && coDsResult.Tables.Count > 3)
                            {
                                // ORDER_ID and ORIGIN_ID are typed int so the later combined
                                // filters, such as ROW_STATUS = 'D' AND ORDER_ID =7 AND ORIGIN_ID
                                // =101, compare numbers.
                                if (coDsResult.Tables[3].Rows.Count == 0)
                                {
                                    if (!coDsResult.Tables[3].Columns.Contains("ORDER_ID"))
                                    {
                                        coDsResult.Tables[3].Columns.Add("ORDER_ID", typeof(int));
                                    }
                                    if (!coDsResult.Tables[3].Columns.Contains("ORIGIN_CODE"))
                                    {
                                        coDsResult.Tables[3].Columns.Add("ORIGIN_CODE", typeof(string));
                                    }
                                    if (!coDsResult.Tables[3].Columns.Contains("ORIGIN"))
                                    {
                                        coDsResult.Tables[3].Columns.Add("ORIGIN", typeof(string));
                                    }
                                    if (!coDsResult.Tables[3].Columns.Contains("CODE"))
                                    {
                                        coDsResult.Tables[3].Columns.Add("CODE", typeof(string));
                                    }
                                    if (!coDsResult.Tables[3].Columns.Contains("ORIGIN_NAME"))
                                    {
                                        coDsResult.Tables[3].Columns.Add("ORIGIN_NAME", typeof(string));
                                    }
                                    if (!coDsResult.Tables[3].Columns.Contains("ORIGIN_TYPE"))
                                    {
                                        coDsResult.Tables[3].Columns.Add("ORIGIN_TYPE", typeof(string));
                                    }
                                    if (!coDsResult.Tables[3].Columns.Contains("ORIGIN_ID"))
                                    {
                                        coDsResult.Tables[3].Columns.Add("ORIGIN_ID", typeof(int));
                                    }
                                    if (!coDsResult.Tables[3].Columns.Contains("ROW_STATUS"))
                                    {
                                        coDsResult.Tables[3].Columns.Add("ROW_STATUS", typeof(string));
                                    }
                                }
                                // Origin rows get no "O" marking here. Only rows the dialog marks
                                // 'A' are published, and only rows it marks 'D' are unpublished.
                                lDsRestrictedOrgin.Tables.Add(coDsResult.Tables[3].Copy());
                                if (!lDsRestrictedOrgin.Tables[0].Columns.Contains("ROW_STATUS"))
                                {
                                    lDsRestrictedOrgin.Tables[0].Columns.Add("ROW_STATUS", typeof(string));
                                }
                            }
                        }
                        else if (poResponse != null && poResponse.ProcessDetails != null && poResponse.ProcessDetails.Count > 0)
                        {
                            var errorDetails = poResponse.ProcessDetails.Where(x => x.ProcessStatus != (int)ProcessStatus.SUCCESS).ToList();
                            // An exception is thrown only when the first error entry carries text.
                            // Without text, the code carries on with whatever tables were filled.
                            if (poResponse.ProcessDetails[0].ErrorDetails != null && poResponse.ProcessDetails[0].ErrorDetails.Count > 0 && !string.IsNullOrWhiteSpace(poResponse.ProcessDetails[0].ErrorDetails[0].ErrorMsg))
                            {
                                // sMessage gets the same text as the thrown exception, and the
                                // catch shows ex.Message, so the user sees this server text.
                                sMessage = poResponse.ProcessDetails[0].ErrorDetails[0].ErrorMsg;
                                throw new Exception(poResponse.ProcessDetails[0].ErrorDetails[0].ErrorMsg);
                            }
                        }
                    }

                    int iChildExists = -1;
                    DataRow[] foundRows = null;
                    // CHILD_EXISTS stays -1 when the folder is not found in oDsSmartFolderList.
                    // The value is passed to the dialog unchanged.
                    foundRows = oDsSmartFolderList.Tables[0].Select("FOLDER_ID = " + iFolderId);
                    // For example, with iFolderId 42 the filter is "FOLDER_ID = 42". Only the
                    // first matching row's CHILD_EXISTS is read. A value that does not parse gives
                    // 0 rather than -1.
                    if (foundRows != null && foundRows.Length > 0)
                    {
                        Int32.TryParse(foundRows[0]["CHILD_EXISTS"].ToString(), out iChildExists);
                    }
                    bool lbIsRecycle = false;
                    // The recycle-bin result for this folder id goes to the dialog as its last
                    // constructor argument.
                    lbIsRecycle = IsRecycleBinType(iFolderId);
                    // The datasets go in by ref, but the edited results are read back from the
                    // form's properties after the dialog closes. They are read before Dispose so
                    // the form's data is still available.
                    frmPublishPF loForm = new frmPublishPF(ref oTools, ref lDsUser, lDsGroup, ref lDsProject, ref lDsRestrictedOrgin, lbIsRecycle);
                    // Set before ShowDialog so the form has the value when it opens.
                    loForm.iChildExists = iChildExists;
                    // ShowDialog blocks until the form closes, so the reads below see the final
                    // edited data.
                    loForm.ShowDialog();
                    lDsUser = loForm.coDsUser;
                    lDsGroup = loForm.coDsGroup;
                    lDsProject = loForm.coDsProject;
                    lDsRestrictedOrgin = loForm.coDsRestrictedOrgin;
                    // The three deleted-item sets are taken from the dialog after it closes,
                    // alongside the edited tables.
                    lDsGroupDeletedUsers = loForm.oDsGroupDeletedUsers;
                    lDsRestrictedOrigin = loForm.oDsDeleted;
                    lDsDeletedProject = loForm.oDsDeletedProject;
                    loForm.Dispose();
                    // DialogResult is still readable after Dispose. Any result other than OK
                    // leaves the server untouched.
                    if (loForm.DialogResult == DialogResult.OK)
                    {
                        //publish Start
                        selRows = null;
                        // The token is read again here because a relogin during the fetch may have
                        // replaced oTools.sToken.
                        coPfPublishRequest.Token = oTools.sToken;
                        coPfPublishRequest.personalfolder = new List<Nucleus_GateWay.PersonalFolder.PersonalFolder>();
                        coPersonalfolder = new Nucleus_GateWay.PersonalFolder.PersonalFolder();
                        // The header marks this PersonalFolder as a PUBLISH operation for the
                        // chosen folder. Each entry below also carries its own OPERATION_ID.
                        coPersonalfolder.PROCESS_ID = 1;
                        // extentToChild is set on both requests, so publish and unpublish are
                        // asked to cover subfolders as well.
                        coPfPublishRequest.extentToChild = true;
                        coPersonalfolder.personalFolderHeader = new PersonalFolderHeader();
                        coPersonalfolder.personalFolderHeader.OPERATION_ID = (int)ProcessOperation.PUBLISH;
                        coPersonalfolder.personalFolderHeader.FOLDER_ID = iFolderId;


                        //**Insert Process Started**

                        coPersonalfolder.personalFolderPublish = new List<PersonalFolderPublish>();
                        // The user block is skipped when the edited user table is missing or
                        // empty, so no user entries are sent.
                        if (lDsUser != null && lDsUser.Tables.Count > 0 && lDsUser.Tables[0].Rows.Count > 0)
                        {
                            // Kept ('O') and added ('A') users are both sent, so the publish
                            // request carries the full remaining user list, not only the changes.
                            // Rows marked 'D' are left out here.
                            selRows = lDsUser.Tables[0].Select("ROW_STATUS = 'A' OR ROW_STATUS = 'O'");
                           
                            if (selRows != null && selRows.Length > 0)
                            {
                                for (int iCounter = 0; iCounter < selRows.Length; iCounter++)
                                {
                                    coPfPublishtemp = new Nucleus_GateWay.PersonalFolder.PersonalFolderPublish();
                                    coPfPublishtemp.OPERATION_ID = (int)ProcessOperation.PUBLISH;
                                    coPfPublishtemp.OBJECT_TYPE = (int)ObjectTypes.PERSONAL_FOLDER_USER;
                                    // USER_ID is converted from its string form through
                                    // oTools.ConvertToInt, and so are all ids and CAN_MANAGE
                                    // values below.
                                    coPfPublishtemp.OBJECT_ID = oTools.ConvertToInt(selRows[iCounter]["USER_ID"].ToString());
                                    coPfPublishtemp.objectProperties = new List<ObjectProperty>();
                                    // Each user entry carries a CAN_MANAGE property taken from the
                                    // edited row. Project entries carry none.
                                    coPfPublishtemp.objectProperties.Add(new ObjectProperty() { PROPERTY = (int)ObjectProperties.CAN_MANAGE, PROPERTY_VALUE = oTools.ConvertToInt(selRows[iCounter]["CAN_MANAGE"].ToString()) });
                                    coPersonalfolder.personalFolderPublish.Add(coPfPublishtemp);
                                }

                            }


                            
                        }


                        // Groups removed in the dialog are no longer in this table, so they are
                        // left out of the publish list without any status check.
                        if (lDsGroup != null && lDsGroup.Tables.Count > 0 && lDsGroup.Tables[0].Rows.Count > 0)
                        {
                           
                            // Groups are sent without a status filter. Every row still in the
                            // edited group table is published.
                            for (int iCounter = 0; iCounter < lDsGroup.Tables[0].Rows.Count; iCounter++)
                            {
                                coPfPublishtemp = new Nucleus_GateWay.PersonalFolder.PersonalFolderPublish();
                                coPfPublishtemp.OPERATION_ID = (int)ProcessOperation.PUBLISH;
                                coPfPublishtemp.OBJECT_TYPE = (int)ObjectTypes.PERSONAL_FOLDER_GROUP;
                                coPfPublishtemp.OBJECT_ID = oTools.ConvertToInt(lDsGroup.Tables[0].Rows[iCounter]["GROUP_CODE"].ToString());
                                coPfPublishtemp.objectProperties = new List<ObjectProperty>();
                                coPfPublishtemp.objectProperties.Add(new ObjectProperty() { PROPERTY = (int)ObjectProperties.CAN_MANAGE, PROPERTY_VALUE = oTools.ConvertToInt(lDsGroup.Tables[0].Rows[iCounter]["CAN_MANAGE"].ToString()) });
                                coPersonalfolder.personalFolderPublish.Add(coPfPublishtemp);
                            }


                        }

                        // Every project left in the edited table is published. Its added origins
                        // are attached below as sub types.
                        if (lDsProject != null && lDsProject.Tables.Count > 0 && lDsProject.Tables[0].Rows.Count > 0)
                        {

                            // Each project becomes one entry, with OBJECT_ID taken from ORDER_ID.
                            for (int iCounter = 0; iCounter < lDsProject.Tables[0].Rows.Count; iCounter++)
                            {
                                coPfPublishtemp = new Nucleus_GateWay.PersonalFolder.PersonalFolderPublish();
                                coPfPublishtemp.OPERATION_ID = (int)ProcessOperation.PUBLISH;
                                coPfPublishtemp.OBJECT_TYPE = (int)ObjectTypes.PERSONAL_FOLDER_PROJECT;
                                coPfPublishtemp.OBJECT_ID = oTools.ConvertToInt(lDsProject.Tables[0].Rows[iCounter]["ORDER_ID"].ToString());


                                #region Restricted Origin -Get & Pub
                                if (lDsRestrictedOrgin != null && lDsRestrictedOrgin.Tables.Count > 0 && lDsRestrictedOrgin.Tables[0].Rows.Count > 0)
                                {
                                    selOriginRows = null;
                                    //get the restricted origins of the project
                                    selOriginRows = lDsRestrictedOrgin.Tables[0].Select("ROW_STATUS = 'A' AND ORDER_ID =" + oTools.ConvertToInt(lDsProject.Tables[0].Rows[iCounter]["ORDER_ID"].ToString()));
                                    if (selOriginRows != null && selOriginRows.Length > 0)
                                    {
                                        // objectSubTypes is created only when at least one added
                                        // origin matches. Otherwise the project entry goes out
                                        // without sub types.
                                        coPfPublishtemp.objectSubTypes = new List<ObjectProperty>();
                                        for (int iCount = 0; iCount < selOriginRows.Length; iCount++)
                                        {
                                            // Each added origin becomes an ORIGIN property whose
                                            // value is its ORIGIN_ID.
                                            coPfPublishtemp.objectSubTypes.Add(new ObjectProperty() { PROPERTY = (int)ObjectProperties.ORIGIN, PROPERTY_VALUE = oTools.ConvertToInt(selOriginRows[iCount]["ORIGIN_ID"].ToString()) });
                                        }

                                    }

                                }

                                #endregion


                                // The entry is added after its origins are attached, whether or
                                // not any were found.
                                coPersonalfolder.personalFolderPublish.Add(coPfPublishtemp);
                            }


                        }

                        // The request holds a single PersonalFolder, which carries the header and
                        // every publish entry.
                        coPfPublishRequest.personalfolder.Add(coPersonalfolder);
                        // Publish is posted before unpublish. If publish throws, the removals are
                        // never sent.
                        coPFReponse = coWebApiEntry.Post<PersonalFolderPublishRequest, PersonalFolderReponse>("PersonalFolder/PersonalFolderPublish", coPfPublishRequest);
                        // Same relogin-and-resend step as for the details fetch, repeated once for
                        // this endpoint.
                        if (coPFReponse != null && coPFReponse.Token.ToString().Length == 0)
                        {
                            string sNewToken = string.Empty;
                            int iOutput = oTools.Relogin(ref sNewToken);
                            if (iOutput == 1)
                            {
                                coPfPublishRequest.Token = oTools.sToken;
                                coPFReponse = coWebApiEntry.Post<PersonalFolderPublishRequest, PersonalFolderReponse>("PersonalFolder/PersonalFolderPublish", coPfPublishRequest);
                            }

                        }
                        // Nothing is done on success. A null response matches neither branch, and
                        // the method goes on to the unpublish step.
                        if (coPFReponse != null && coPFReponse.ProcessDetails.Count > 0 && coPFReponse.ProcessDetails[0].ProcessStatus == (int)ProcessStatus.SUCCESS)
                        {
                        }
                        else if (coPFReponse != null && coPFReponse.ProcessDetails != null && coPFReponse.ProcessDetails.Count > 0)
                        {
                            var errorDetails = coPFReponse.ProcessDetails.Where(x => x.ProcessStatus != (int)ProcessStatus.SUCCESS).ToList();
                            if (coPFReponse.ProcessDetails[0].ErrorDetails != null && coPFReponse.ProcessDetails[0].ErrorDetails.Count > 0 && !string.IsNullOrWhiteSpace(coPFReponse.ProcessDetails[0].ErrorDetails[0].ErrorMsg))
                            {
                                sMessage = coPFReponse.ProcessDetails[0].ErrorDetails[0].ErrorMsg;
                                // Throwing here stops the method before the unpublish request is
                                // built.
                                throw new Exception(coPFReponse.ProcessDetails[0].ErrorDetails[0].ErrorMsg);
                            }
                        }
                        //**Insert Process Completed**



                        selRows = null;
                        // selTables, selProjectTables and selRestrictOrgs hold the lookups for
                        // groups, projects and origins during the removal pass.
                        DataRow[] selTables = null;
                        DataRow[] selProjectTables = null;
                        DataRow[] selRestrictOrgs = null;

                        // A new personalfolder list replaces the publish one, so only removal
                        // entries go into this second request.
                        coPfPublishRequest.Token = oTools.sToken;
                        coPfPublishRequest.personalfolder = new List<Nucleus_GateWay.PersonalFolder.PersonalFolder>();
                        coPersonalfolder = new Nucleus_GateWay.PersonalFolder.PersonalFolder();
                        coPersonalfolder.PROCESS_ID = 1;
                        coPfPublishRequest.extentToChild = true;
                        coPersonalfolder.personalFolderHeader = new PersonalFolderHeader();
                        // The header for this PersonalFolder is UNPUBLISH and points to the same
                        // folder id as the publish header.
                        coPersonalfolder.personalFolderHeader.OPERATION_ID = (int)ProcessOperation.UNPUBLISH;
                        coPersonalfolder.personalFolderHeader.FOLDER_ID = iFolderId;


                        //**Delete Process Started**

                        coPersonalfolder.personalFolderPublish = new List<PersonalFolderPublish>();
                        // The removal pass walks the server's original lists in coDsResult. It
                        // looks each entry up in the edited tables to decide what to withdraw.
                        if (coDsResult != null && coDsResult.Tables.Count > 0 && coDsResult.Tables[0].Rows.Count > 0)
                        {
                            // Users are compared only when the edited user set has a table.
                            // Unpublish entries carry no CAN_MANAGE property.
                            if (lDsUser != null && lDsUser.Tables.Count > 0)
                            {
                                for (int iCounter = 0; iCounter < coDsResult.Tables[0].Rows.Count; iCounter++)
                                {
                                    selRows = null;
                                    // A user is withdrawn only when a row with the same USER_ID is
                                    // marked 'D'. The user id is then read from lDsUser at the
                                    // same row index as coDsResult.
                                    selRows = lDsUser.Tables[0].Select("ROW_STATUS = 'D' AND  USER_ID =" + oTools.ConvertToInt(coDsResult.Tables[0].Rows[iCounter]["USER_ID"].ToString()));

                                    // For example, if the server sent USER_ID 12 and the edited
                                    // table holds 12 marked 'D', one user entry is added for
                                    // withdrawal.
                                    if (selRows != null && selRows.Length > 0)
                                    {
                                        coPfPublishtemp = new Nucleus_GateWay.PersonalFolder.PersonalFolderPublish();
                                        coPfPublishtemp.OPERATION_ID = (int)ProcessOperation.UNPUBLISH;
                                        coPfPublishtemp.OBJECT_TYPE = (int)ObjectTypes.PERSONAL_FOLDER_USER;
                                        coPfPublishtemp.OBJECT_ID = oTools.ConvertToInt(lDsUser.Tables[0].Rows[iCounter]["USER_ID"].ToString());
                                        coPersonalfolder.personalFolderPublish.Add(coPfPublishtemp);
                                    }

                                }
                            }
                        }

                        // Groups are compared by GROUP_CODE against the edited table. For example,
                        // if the server had groups 3 and 5 and the edited table keeps only 3,
                        // group 5 is withdrawn.
                        if (coDsResult != null && coDsResult.Tables.Count > 0 && coDsResult.Tables[1].Rows.Count > 0)
                        {
                            if (lDsGroup != null && lDsGroup.Tables.Count > 0)
                            {
                                for (int iCounter = 0; iCounter < coDsResult.Tables[1].Rows.Count; iCounter++)
                                {
                                    selTables = null;
                                    // This filter has no status condition. A group counts as kept
                                    // whenever any row with its code is still present.
                                    selTables = lDsGroup.Tables[0].Select("GROUP_CODE =" + oTools.ConvertToInt(coDsResult.Tables[1].Rows[iCounter]["GROUP_CODE"].ToString()));

                                    // A group the server had that no longer appears in the edited
                                    // table is unpublished.
                                    if (selTables != null && selTables.Length == 0)
                                    {
                                        coPfPublishtemp = new Nucleus_GateWay.PersonalFolder.PersonalFolderPublish();
                                        coPfPublishtemp.OPERATION_ID = (int)ProcessOperation.UNPUBLISH;
                                        coPfPublishtemp.OBJECT_TYPE = (int)ObjectTypes.PERSONAL_FOLDER_GROUP;
                                        coPfPublishtemp.OBJECT_ID = oTools.ConvertToInt(coDsResult.Tables[1].Rows[iCounter]["GROUP_CODE"].ToString());
                                        coPersonalfolder.personalFolderPublish.Add(coPfPublishtemp);
                                    }

                                }
                            }
                        }

                        if (coDsResult != null && coDsResult.Tables.Count > 1 && coDsResult.Tables[2].Rows.Count > 0)
                        {
                            // Each project the server sent is checked once, by its ORDER_ID,
                            // against the edited project table.
                            for (int iCounter = 0; iCounter < coDsResult.Tables[2].Rows.Count; iCounter++)
                            {
                                selProjectTables = null;
                                // A project missing from the edited table is unpublished as a
                                // whole. If it is still present, only its origins marked 'D' are
                                // withdrawn, each in a separate entry.
                                selProjectTables = lDsProject.Tables[0].Select("ORDER_ID =" + oTools.ConvertToInt(coDsResult.Tables[2].Rows[iCounter]["ORDER_ID"].ToString()));


                                // An entry for a whole project carries no sub types. Its origins
                                // are not listed separately.
                                if (selProjectTables != null && selProjectTables.Length == 0)
                                {
                                    coPfPublishtemp = new Nucleus_GateWay.PersonalFolder.PersonalFolderPublish();
                                    coPfPublishtemp.OPERATION_ID = (int)ProcessOperation.UNPUBLISH;
                                    coPfPublishtemp.OBJECT_TYPE = (int)ObjectTypes.PERSONAL_FOLDER_PROJECT;
                                    coPfPublishtemp.OBJECT_ID = oTools.ConvertToInt(coDsResult.Tables[2].Rows[iCounter]["ORDER_ID"].ToString());
                                    coPersonalfolder.personalFolderPublish.Add(coPfPublishtemp);

                                }
                                else
                                {
                                    #region Restricted Origin -Get & Del
                                    if (coDsResult != null && coDsResult.Tables.Count > 2 && coDsResult.Tables[3].Rows.Count > 0)
                                    {
                                        if (lDsRestrictedOrgin != null && lDsRestrictedOrgin.Tables.Count > 0)
                                        {                                               
                                            // Every origin row from the server is tried against
                                            // the current project, so the inner loop runs once for
                                            // each server origin for each project still present.
                                            for (int iCount = 0; iCount < coDsResult.Tables[3].Rows.Count; iCount++)
                                            {
                                                selRestrictOrgs = null;
                                                // Removed origins are matched by ORIGIN_ID and by the
                                                // ORDER_ID of the project currently being walked.
                                                // The entry sent carries that ORDER_ID.
                                                selRestrictOrgs = lDsRestrictedOrgin.Tables[0].Select("ROW_STATUS = 'D' AND ORDER_ID =" + oTools.ConvertToInt(coDsResult.Tables[2].Rows[iCounter]["ORDER_ID"].ToString()) + " AND ORIGIN_ID =" + oTools.ConvertToInt(coDsResult.Tables[3].Rows[iCount]["ORIGIN_ID"].ToString()));

                                                // The server's origin row must also belong to this
                                                // project. For example, for project 7, a server row
                                                // (ORDER_ID 7, ORIGIN_ID 101) can match, but (9,
                                                // 101) is skipped even if the edited table has a 'D'
                                                // row for 7 and 101.
                                                if (selRestrictOrgs != null && selRestrictOrgs.Length > 0 && oTools.ConvertToInt(coDsResult.Tables[3].Rows[iCount]["ORDER_ID"].ToString()) == oTools.ConvertToInt(coDsResult.Tables[2].Rows[iCounter]["ORDER_ID"].ToString()))
                                                {
                                                    coPfPublishtemp = new Nucleus_GateWay.PersonalFolder.PersonalFolderPublish();
                                                    coPfPublishtemp.OPERATION_ID = (int)ProcessOperation.UNPUBLISH;
                                                    coPfPublishtemp.OBJECT_TYPE = (int)ObjectTypes.PERSONAL_FOLDER_PROJECT;
                                                    coPfPublishtemp.OBJECT_ID = oTools.ConvertToInt(coDsResult.Tables[2].Rows[iCounter]["ORDER_ID"].ToString());
                                                    coPfPublishtemp.objectSubTypes = new List<ObjectProperty>();
                                                    // Each withdrawn origin goes out as a separate
                                                    // project entry with a single ORIGIN sub type, taken
                                                    // from the first matching edited row.
                                                    coPfPublishtemp.objectSubTypes.Add(new ObjectProperty() { PROPERTY = (int)ObjectProperties.ORIGIN, PROPERTY_VALUE = oTools.ConvertToInt(selRestrictOrgs[0]["ORIGIN_ID"].ToString()) });
                                                    coPersonalfolder.personalFolderPublish.Add(coPfPublishtemp);
                                                }
                                            }    
                                        }
                                    }
                                    #endregion
                                }
                            }

                        }
                        //**Delete Process Completed**

                        coPfPublishRequest.personalfolder.Add(coPersonalfolder);
                        coPFReponse = coWebApiEntry.Post<PersonalFolderPublishRequest, PersonalFolderReponse>("PersonalFolder/PersonalFolderUnPublish", coPfPublishRequest);

                        // Same relogin-and-resend step as for the other two posts.
                        if (coPFReponse != null && coPFReponse.Token.ToString().Length == 0)
                        {
                            string sNewToken = string.Empty;
                            int iOutput = oTools.Relogin(ref sNewToken);
                            if (iOutput == 1)
                            {
                                coPfPublishRequest.Token = oTools.sToken;
                                coPFReponse = coWebApiEntry.Post<PersonalFolderPublishRequest, PersonalFolderReponse>("PersonalFolder/PersonalFolderUnPublish", coPfPublishRequest);
                            }

                        }
                        // On success nothing more is done here. A null response skips both
                        // branches and falls through to the messages.
                        if (coPFReponse != null && coPFReponse.ProcessDetails.Count > 0 && coPFReponse.ProcessDetails[0].ProcessStatus == (int)ProcessStatus.SUCCESS)
                        {
                        }
                        else if (coPFReponse != null && coPFReponse.ProcessDetails != null && coPFReponse.ProcessDetails.Count > 0)
                        {
                            var errorDetails = coPFReponse.ProcessDetails.Where(x => x.ProcessStatus != (int)ProcessStatus.SUCCESS).ToList();
                            if (coPFReponse.ProcessDetails[0].ErrorDetails != null && coPFReponse.ProcessDetails[0].ErrorDetails.Count > 0 && !string.IsNullOrWhiteSpace(coPFReponse.ProcessDetails[0].ErrorDetails[0].ErrorMsg))
                            {
                                sMessage = coPFReponse.ProcessDetails[0].ErrorDetails[0].ErrorMsg;
                                // Throwing here skips the final messages, and bPublishPF is left
                                // unset.
                                throw new Exception(coPFReponse.ProcessDetails[0].ErrorDetails[0].ErrorMsg);
                            }
                        }
                        // iAutoPublish is still 0 at this point, so the messages below are always
                        // reached when no request has thrown.
                        if (iAutoPublish != 1)
                        {
                            // M_1468 is shown when the user, group and project tables are all
                            // empty. This happens after both requests have already been sent.
                            if (lDsUser.Tables[0].Rows.Count < 1 && lDsGroup.Tables[0].Rows.Count < 1 && lDsProject.Tables[0].Rows.Count < 1)
                            {
                                // Leaves without setting bPublishPF, even though the server calls
                                // have already been made.
                                MessageBox.Show(MsgManager.GetMessage("M_1468"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                return;
                            }
                            // bPublishPF is set only when the dialog ended with OK and neither
                            // request threw.
                            bPublishPF = true;
                            // Confirms the publish with M_3920 once bPublishPF has been set.
                            MessageBox.Show(MsgManager.GetMessage("M_3920"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // A failure while logging is swallowed, so the user still sees the original error
                // message.
                try
                {
                    // The log gets the full exception text, the message, the method name from
                    // reflection, the form's Name and its namespace.
                    oTools.ErrorLog(ex.ToString(), ex.Message, System.Reflection.MethodBase.GetCurrentMethod().Name, this.Name, this.GetType().Namespace);
                }
                catch { }
                // An exception with an empty or whitespace message is logged but not shown.
                if (ex.Message.ToString().Trim().Length > 0) MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }
    }
}
