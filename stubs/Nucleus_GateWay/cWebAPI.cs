// Stand-in for the gateway (Nucleus_GateWay): cWebAPI, the web API client. Here the "web API" is served in
// process on the server replacement's database; the routes are the PersonalFolder requests the program posts.
using System;
using System.Collections.Generic;
using System.Data;
using Nucleus_GateWay.Network;
using System.Linq;
using Nucleus_GateWay.PersonalFolder;
using Nucleus_GateWay.Utilities;
using PF = Nucleus_GateWay.PersonalFolder.PersonalFolder;

namespace Nucleus_GateWay
{
    public class cWebAPI
    {
        const int LinkCustomChar = 12, DeLinkCustomChar = 13, CustomLovProperty = 4;
        Shared.Tools oTools;

        public cWebAPI(ref Shared.Tools roTools) { oTools = roTools; }

        /// <summary>
        /// Posts a request to a route and returns its response. A request whose token has no live session gets a response
        /// with an empty Token (the caller logs in again and resends); each PROCESS_ID's outcome is in ProcessDetails.
        /// </summary>
        public TResponse Post<TRequest, TResponse>(string sRoute, TRequest oRequest) where TResponse : new()
        {
            object oResponse = new TResponse();
            string sToken = (oRequest as DataRequest)?.Token ?? (oRequest as PersonalFolderRequest)?.Token;
            string sLogin = cAccessControl.Session(oTools, sToken);
            List<ProcessDetail> lDetails = new List<ProcessDetail>();
            if (sLogin != null)
            {
                switch (sRoute)
                {
                    case "PersonalFolder/GetPersonalFolderDetails":
                        ((DataResponse)oResponse).DataList = Run(lDetails, 1, () => FolderDetails((DataRequest)(object)oRequest)); break;
                    case "PersonalFolder/PersonalFolderPublish":
                    case "PersonalFolder/PersonalFolderUnPublish":
                        var oPub = (PersonalFolderPublishRequest)(object)oRequest;
                        foreach (PF oPf in oPub.personalfolder) Run(lDetails, oPf.PROCESS_ID, () => Publish(oPf, oPub.extentToChild, sRoute.EndsWith("/PersonalFolderPublish")));
                        break;
                    case "PersonalFolder/PersonalFolderUnHide":
                        foreach (PF oPf in ((PersonalFolderRequest)(object)oRequest).personalfolder) Run(lDetails, oPf.PROCESS_ID, () => UnHide(oPf, sLogin));
                        break;
                    case "PersonalFolder/PersonalFolderLinkCustomCharacteristic":
                    case "PersonalFolder/PersonalFolderDeLinkCustomCharacteristic":
                        foreach (PF oPf in ((PersonalFolderRequest)(object)oRequest).personalfolder) Run(lDetails, oPf.PROCESS_ID, () => CustomLov(oPf));
                        break;
                    default:
                        lDetails.Add(Detail(1, "The route " + sRoute + " is not served.")); break;
                }
            }
            if (oResponse is DataResponse oDr) { oDr.Token = sLogin == null ? string.Empty : sToken; oDr.ProcessDetails = lDetails; }
            if (oResponse is PersonalFolderReponse oPr) { oPr.Token = sLogin == null ? string.Empty : sToken; oPr.ProcessDetails = lDetails; }
            return (TResponse)oResponse;
        }

        /// <summary>The DataList of a response as a DataSet (Table, Table1, ... in order).</summary>
        public DataSet ConvertDataListToDataSet(List<DataTable> lDataList)
        {
            DataSet oDs = new DataSet();
            if (lDataList != null)
                foreach (DataTable oDt in lDataList) { DataTable oCopy = oDt.Copy(); oCopy.TableName = oDs.Tables.Count == 0 ? "Table" : "Table" + oDs.Tables.Count; oDs.Tables.Add(oCopy); }
            return oDs;
        }

        static ProcessDetail Detail(int iProcess, string sError)
        {
            ProcessDetail o = new ProcessDetail { ProcessId = iProcess, ProcessStatus = sError == null ? (int)ProcessStatus.SUCCESS : (int)ProcessStatus.FAILURE };
            if (sError != null) o.ErrorDetails.Add(new ErrorDetail { ErrorCode = -1, ErrorMsg = sError });
            return o;
        }

        static T Run<T>(List<ProcessDetail> lDetails, int iProcess, Func<T> fWork) where T : class
        {
            try { T o = fWork(); lDetails.Add(Detail(iProcess, null)); return o; }
            catch (Exception ex) { lDetails.Add(Detail(iProcess, ex.Message)); return null; }
        }

        static object Value(List<ObjectProperty> l, string sName) => l?.FirstOrDefault(p => string.Equals(p.PROPERTY as string, sName, StringComparison.OrdinalIgnoreCase))?.PROPERTY_VALUE;

        /// <summary>Tables in the order asked: USER (USER_ID, LOGIN_NAME, USER_NAME, CAN_MANAGE), GROUP, MASTER (projects), TASK (restricted origins), 4 (linked LOV_IDs).</summary>
        List<DataTable> FolderDetails(DataRequest oReq)
        {
            int iFolder = GatewayDb.ToInt(Value(oReq.objectProperties, "FOLDER_ID"));
            var lProps = Value(oReq.objectProperties, "PERSONAL_FOLDER_PROPERTIES") as IEnumerable<int> ?? new int[0];
            var lTables = new List<DataTable>();
            foreach (int iProp in lProps)
            {
                string sSql =
                    iProp == (int)PersonalFolderProperties.USER ? "SELECT UM.USER_ID, PU.LOGIN_NAME, UM.USER_NAME, IFNULL(PU.CAN_MANAGE,0) AS CAN_MANAGE FROM PUBLISH_FOLDER_USER PU LEFT JOIN USER_MSTR UM ON UM.LOGIN_NAME = PU.LOGIN_NAME WHERE PU.FOLDER_ID = @p0" :
                    iProp == (int)PersonalFolderProperties.GROUP ? "SELECT PG.GROUP_CODE, UG.GROUP_DESC, IFNULL(PG.CAN_MANAGE,0) AS CAN_MANAGE FROM PUBLISH_FOLDER_GROUP PG LEFT JOIN USER_GROUP_MSTR UG ON UG.GROUP_CODE = PG.GROUP_CODE WHERE PG.FOLDER_ID = @p0" :
                    iProp == (int)PersonalFolderProperties.MASTER ? "SELECT PP.ORDER_ID, OM.ORDER_NO, OM.ORDER_DESCRIPTION FROM PUBLISH_FOLDER_PROJECT PP LEFT JOIN ORDER_MASTER OM ON OM.ORDER_ID = PP.ORDER_ID WHERE PP.FOLDER_ID = @p0" :
                    iProp == (int)PersonalFolderProperties.TASK ? "SELECT ORDER_ID, ORIGIN_ID, NULL AS ORIGIN_CODE, NULL AS ORIGIN, NULL AS CODE, NULL AS ORIGIN_NAME, NULL AS ORIGIN_TYPE FROM PUBLISH_FOLDER_ORIGIN WHERE FOLDER_ID = @p0" :
                    iProp == CustomLovProperty ? "SELECT LOV_ID FROM PF_CUSTOM_LOV_LINK WHERE FOLDER_ID = @p0" : null;
                if (sSql == null) throw new Exception("Personal folder property " + iProp + " is not served.");
                lTables.Add(GatewayDb.Query(oTools, sSql, iFolder).Copy());
            }
            return lTables;
        }

        /// <summary>The folder and, with extentToChild, its subfolders (EXPLORER_FOLDER.PARENT_FOLDER_ID).</summary>
        List<int> Folders(int iFolder, bool bChildren)
        {
            var l = new List<int> { iFolder };
            for (int i = 0; bChildren && i < l.Count; i++)
                foreach (DataRow oDr in GatewayDb.Query(oTools, "SELECT FOLDER_ID FROM EXPLORER_FOLDER WHERE PARENT_FOLDER_ID = @p0", l[i]).Rows)
                    if (!l.Contains(GatewayDb.ToInt(oDr[0]))) l.Add(GatewayDb.ToInt(oDr[0]));
            return l;
        }

        /// <summary>Publishes to (or withdraws from) users, groups and projects (with their restricted origins).</summary>
        object Publish(PF oPf, bool bChildren, bool bPublish)
        {
            foreach (int iFolder in Folders(oPf.personalFolderHeader.FOLDER_ID, bChildren))
            {
                foreach (PersonalFolderPublish oItem in oPf.personalFolderPublish ?? new List<PersonalFolderPublish>())
                {
                    int iCanManage = GatewayDb.ToInt(oItem.objectProperties?.FirstOrDefault(p => GatewayDb.ToInt(p.PROPERTY) == (int)ObjectProperties.CAN_MANAGE)?.PROPERTY_VALUE);
                    var lOrigins = (oItem.objectSubTypes ?? new List<ObjectProperty>()).Where(p => GatewayDb.ToInt(p.PROPERTY) == (int)ObjectProperties.ORIGIN).Select(p => GatewayDb.ToInt(p.PROPERTY_VALUE)).ToList();
                    if (oItem.OBJECT_TYPE == (int)ObjectTypes.PERSONAL_FOLDER_USER)
                    {
                        string sLogin = GatewayDb.Str(GatewayDb.Scalar(oTools, "SELECT LOGIN_NAME FROM USER_MSTR WHERE USER_ID = @p0", oItem.OBJECT_ID));
                        GatewayDb.Execute(oTools, "DELETE FROM PUBLISH_FOLDER_USER WHERE FOLDER_ID = @p0 AND LOGIN_NAME = @p1", iFolder, sLogin);
                        if (bPublish) GatewayDb.Execute(oTools, "INSERT INTO PUBLISH_FOLDER_USER (FOLDER_ID, LOGIN_NAME, CAN_MANAGE) VALUES (@p0, @p1, @p2)", iFolder, sLogin, Math.Max(iCanManage, 0));
                    }
                    else if (oItem.OBJECT_TYPE == (int)ObjectTypes.PERSONAL_FOLDER_GROUP)
                    {
                        GatewayDb.Execute(oTools, "DELETE FROM PUBLISH_FOLDER_GROUP WHERE FOLDER_ID = @p0 AND GROUP_CODE = @p1", iFolder, oItem.OBJECT_ID);
                        if (bPublish) GatewayDb.Execute(oTools, "INSERT INTO PUBLISH_FOLDER_GROUP (FOLDER_ID, GROUP_CODE, CAN_MANAGE) VALUES (@p0, @p1, @p2)", iFolder, oItem.OBJECT_ID, Math.Max(iCanManage, 0));
                    }
                    else if (oItem.OBJECT_TYPE == (int)ObjectTypes.PERSONAL_FOLDER_PROJECT)
                    {
                        if (bPublish)
                        {
                            if (GatewayDb.ToInt(GatewayDb.Scalar(oTools, "SELECT COUNT(*) FROM PUBLISH_FOLDER_PROJECT WHERE FOLDER_ID = @p0 AND ORDER_ID = @p1", iFolder, oItem.OBJECT_ID)) == 0)
                                GatewayDb.Execute(oTools, "INSERT INTO PUBLISH_FOLDER_PROJECT (FOLDER_ID, ORDER_ID) VALUES (@p0, @p1)", iFolder, oItem.OBJECT_ID);
                            foreach (int iOrigin in lOrigins)
                                if (GatewayDb.ToInt(GatewayDb.Scalar(oTools, "SELECT COUNT(*) FROM PUBLISH_FOLDER_ORIGIN WHERE FOLDER_ID = @p0 AND ORDER_ID = @p1 AND ORIGIN_ID = @p2", iFolder, oItem.OBJECT_ID, iOrigin)) == 0)
                                    GatewayDb.Execute(oTools, "INSERT INTO PUBLISH_FOLDER_ORIGIN (FOLDER_ID, ORDER_ID, ORIGIN_ID) VALUES (@p0, @p1, @p2)", iFolder, oItem.OBJECT_ID, iOrigin);
                        }
                        else if (lOrigins.Count > 0)
                            foreach (int iOrigin in lOrigins)
                                GatewayDb.Execute(oTools, "DELETE FROM PUBLISH_FOLDER_ORIGIN WHERE FOLDER_ID = @p0 AND ORDER_ID = @p1 AND ORIGIN_ID = @p2", iFolder, oItem.OBJECT_ID, iOrigin);
                        else
                        {
                            GatewayDb.Execute(oTools, "DELETE FROM PUBLISH_FOLDER_ORIGIN WHERE FOLDER_ID = @p0 AND ORDER_ID = @p1", iFolder, oItem.OBJECT_ID);
                            GatewayDb.Execute(oTools, "DELETE FROM PUBLISH_FOLDER_PROJECT WHERE FOLDER_ID = @p0 AND ORDER_ID = @p1", iFolder, oItem.OBJECT_ID);
                        }
                    }
                }
                int iShared = GatewayDb.ToInt(GatewayDb.Scalar(oTools, "SELECT (SELECT COUNT(*) FROM PUBLISH_FOLDER_USER WHERE FOLDER_ID = @p0) + (SELECT COUNT(*) FROM PUBLISH_FOLDER_GROUP WHERE FOLDER_ID = @p0) + (SELECT COUNT(*) FROM PUBLISH_FOLDER_PROJECT WHERE FOLDER_ID = @p0)", iFolder));
                GatewayDb.Execute(oTools, "UPDATE EXPLORER_FOLDER SET IS_PUBLISHED_FOLDER = @p1 WHERE FOLDER_ID = @p0", iFolder, iShared > 0 ? 1 : 0);
            }
            return this;
        }

        /// <summary>Shows a hidden folder (and its hidden subfolders) to the user again.</summary>
        object UnHide(PF oPf, string sLogin)
        {
            var l = new List<int> { oPf.personalFolderHeader.FOLDER_ID };
            for (int i = 0; i < l.Count; i++)
                foreach (DataRow oDr in GatewayDb.Query(oTools, "SELECT WS_FOLDER_ID FROM WS_HIDDEN_DETAILS WHERE WS_PARENT_FOLDER_ID = @p0 AND LOGIN_NAME = @p1", l[i], sLogin).Rows)
                    if (!l.Contains(GatewayDb.ToInt(oDr[0]))) l.Add(GatewayDb.ToInt(oDr[0]));
            foreach (int iFolder in l) GatewayDb.Execute(oTools, "DELETE FROM WS_HIDDEN_DETAILS WHERE WS_FOLDER_ID = @p0 AND LOGIN_NAME = @p1", iFolder, sLogin);
            return this;
        }

        /// <summary>Links (operation 12) or unlinks (13) custom list values to the folder.</summary>
        object CustomLov(PF oPf)
        {
            int iFolder = oPf.personalFolderHeader.FOLDER_ID;
            foreach (PersonalFolderCustomCharacteristic oC in oPf.personalFolderCustomCharacteristics ?? new List<PersonalFolderCustomCharacteristic>())
            {
                int iOp = oC.OPERATION_ID > 0 ? oC.OPERATION_ID : oPf.personalFolderHeader.OPERATION_ID;
                GatewayDb.Execute(oTools, "DELETE FROM PF_CUSTOM_LOV_LINK WHERE FOLDER_ID = @p0 AND LOV_ID = @p1", iFolder, oC.LOV_ID);
                if (iOp == LinkCustomChar) GatewayDb.Execute(oTools, "INSERT INTO PF_CUSTOM_LOV_LINK (FOLDER_ID, LOV_ID) VALUES (@p0, @p1)", iFolder, oC.LOV_ID);
                else if (iOp != DeLinkCustomChar) throw new Exception("Operation " + iOp + " is not a custom list value link.");
            }
            return this;
        }
    }
}
