// Stand-in for the maker's WSecurity module assembly (namespace WSecurity): the security checks, answered
// from the database. A login that USER_MSTR doesn't know has no access. An object that belongs to a project
// (ORDER_MASTER) is open to the project's resources (ORDER_RESOURCES) and, for reading, to its view resources
// (ORDER_VIEW_RESOURCES) or to all when ORDER_VIEW_ALL_RESOURCES = 1; a project with no resources is open to all.
// An object on a level (part, BOM, task, the level itself) belongs to the project of its level or of the nearest level
// above it; an object in no project is open to all. A personal folder is open to its owner and to the users and groups
// it is published to (to change it, those that may manage it). Without an object (id -1) the check is of the object
// type: reading is open to all, the rest to the administrators. The administrators (Tools.GetAdminAccess) may do everything.
using System;
using System.Data;
using Shared;
using Modules;
using NO = Shared.NucleusEnumerators.Nucleus_Objects;

namespace WSecurity
{
    public class CSecurity
    {
        public enum SecurityAccess
        {
            READ, Read, eRead, Access_Read, VIEW, View, ViewPart, VIEW_BOM, Access_ViewBOMParts, SECURITY_VIEW, OPEN, OPENREPORT, Use,
            CorrespondenceMailLogHistoryDocumentSearch_Execute, ATTACHMENTACCESS, GETSTPARTOWNER,
            ADD, Add, Insert, AddingFiles, Modify, WRITE, DELUPDATE, Revise, ManageLevel, PublishPersonalFolder, Security_Edit
        }

        Shared.Tools oTools;

        public CSecurity(ref Shared.Tools roTools) { oTools = roTools; }

        static bool IsRead(SecurityAccess e) { return e <= SecurityAccess.GETSTPARTOWNER; }

        public bool SM_CheckSecurity(int iObject, int iObjectId, string sLoginName, int iAccess, ref string sErr) { return SM_CheckSecurity((NO)iObject, iObjectId, sLoginName, (SecurityAccess)iAccess, ref sErr); }

        /// <summary>Whether the login may use the object (by id) with the access.</summary>
        public bool SM_CheckSecurity(NO eObject, int iObjectId, string sLoginName, SecurityAccess eAccess, ref string sErr)
        {
            string sSql = null, sLevelSql = null;
            switch (eObject)
            {
                case NO.Document: case NO.CORR: sSql = "SELECT ORDER_ID FROM DOC_INFO WHERE IDOC_ID = @p0"; break;
                case NO.Project: sSql = "SELECT @p0"; break;
                case NO.WorkBreakDown: sSql = "SELECT ORDER_ID FROM WBS_HEADER WHERE WBS_ID = @p0"; break;
                case NO.Transmittal: sSql = "SELECT PROJECT_ID FROM TRANSMITTAL_MST WHERE TRANS_ID = @p0"; break;
                case NO.Personal_Folder: break;
                case NO.Part: sLevelSql = "SELECT GENO_KEY FROM PART_MASTER WHERE PART_ID = @p0"; break;
                case NO.BOM: sLevelSql = "SELECT P.GENO_KEY FROM BOM_HDR B INNER JOIN PART_MASTER P ON P.PART_ID = B.PARENT_PART_ID WHERE B.BOM_ID = @p0"; break;
                case NO.Tasks: sLevelSql = "SELECT GENO_KEY FROM WBS_DETAILS WHERE TASK_ID = @p0"; break;
                default: sLevelSql = "SELECT @p0"; break; // the levels (GENEALOGY, ITEM, GENERAL, ...): the id is the key
            }
            return Check(sSql, sLevelSql, eObject == NO.Personal_Folder, iObjectId, sLoginName, eAccess, ref sErr);
        }

        /// <summary>Whether the login may use the objects under the genealogy key with the access (the project of the key's level, or of the nearest level above it, decides).</summary>
        public bool SM_CheckGenealogySecurity(NO eObject, int iGenoKey, string sLoginName, SecurityAccess eAccess, ref string sErr)
        {
            return Check(null, "SELECT @p0", false, iGenoKey, sLoginName, eAccess, ref sErr);
        }

        bool Check(string sProjectSql, string sLevelSql, bool bFolder, int iId, string sLoginName, SecurityAccess eAccess, ref string sErr)
        {
            try
            {
                if (SrvDb.ToInt(SrvDb.Scalar(oTools, "SELECT COUNT(*) FROM USER_MSTR WHERE LOGIN_NAME = @p0", sLoginName ?? string.Empty)) < 1)
                {
                    sErr = "The user " + sLoginName + " is not known.";
                    return false;
                }
                if (new Tools(ref oTools).GetAdminAccess(sLoginName, ref sErr) > 0) return true;
                if (bFolder) return CheckFolder(iId, sLoginName, eAccess, ref sErr);
                if (iId <= 0)
                {
                    if (!IsRead(eAccess)) sErr = "Only the administrators have " + eAccess + " access to this object type.";
                    return IsRead(eAccess);
                }
                int iOrderId = sProjectSql != null ? SrvDb.ToInt(SrvDb.Scalar(oTools, sProjectSql, iId)) : Db.ProjectOfLevel(oTools, SrvDb.ToInt(SrvDb.Scalar(oTools, sLevelSql, iId)));
                if (iOrderId <= 0) return true;
                DataTable oDt = SrvDb.Query(oTools, "SELECT (SELECT COUNT(*) FROM ORDER_RESOURCES WHERE ORDER_ID = @p0) AS N_RES, "
                    + "(SELECT COUNT(*) FROM ORDER_RESOURCES WHERE ORDER_ID = @p0 AND LOGIN_NAME = @p1) AS IS_RES, "
                    + "(SELECT COUNT(*) FROM ORDER_VIEW_RESOURCES WHERE ORDER_ID = @p0 AND LOGIN_NAME = @p1) AS IS_VIEW, "
                    + "(SELECT COUNT(*) FROM ORDER_MASTER WHERE ORDER_ID = @p0 AND ORDER_VIEW_ALL_RESOURCES = 1) AS VIEW_ALL", iOrderId, sLoginName);
                DataRow r = oDt.Rows[0];
                bool bOk = SrvDb.ToInt(r["N_RES"]) == 0 || SrvDb.ToInt(r["IS_RES"]) > 0
                    || (IsRead(eAccess) && (SrvDb.ToInt(r["IS_VIEW"]) > 0 || SrvDb.ToInt(r["VIEW_ALL"]) > 0));
                if (!bOk) sErr = "You have no " + eAccess + " access to this project's objects.";
                return bOk;
            }
            catch (Exception ex) { sErr = ex.Message; return false; }
        }

        /// <summary>Whether the login owns the personal folder or it is published to the login or to one of its groups (with
        /// CAN_MANAGE, for an access other than reading).</summary>
        bool CheckFolder(int iFolderId, string sLoginName, SecurityAccess eAccess, ref string sErr)
        {
            bool bAllowed = SrvDb.ToInt(SrvDb.Scalar(oTools, "SELECT (SELECT COUNT(*) FROM EXPLORER_FOLDER WHERE FOLDER_ID = @p0 AND LOGIN_NAME = @p1) "
                + "+ (SELECT COUNT(*) FROM PUBLISH_FOLDER_USER WHERE FOLDER_ID = @p0 AND LOGIN_NAME = @p1 AND (@p2 = 1 OR CAN_MANAGE = 1)) "
                + "+ (SELECT COUNT(*) FROM PUBLISH_FOLDER_GROUP P INNER JOIN USERS_IN_GROUP G ON G.GROUP_CODE = P.GROUP_CODE "
                + "WHERE P.FOLDER_ID = @p0 AND G.LOGIN_NAME = @p1 AND (@p2 = 1 OR P.CAN_MANAGE = 1))", iFolderId, sLoginName, IsRead(eAccess) ? 1 : 0)) > 0;
            if (!bAllowed) sErr = "You have no " + eAccess + " access to this personal folder.";
            return bAllowed;
        }

        /// <summary>The SQL that lets a project's view resources (and all, when the project says so) see its objects:
        /// a join on ORDER_VIEW_RESOURCES and an " OR ..." condition, for the project table's alias.</summary>
        public void ProjectViewResourcesSecurity(ref string sJoins, ref string sWhere, string sJoinType, string sLoginName, string sAlias)
        {
            sJoins += " " + sJoinType + " ORDER_VIEW_RESOURCES OVR_SEC ON OVR_SEC.ORDER_ID = " + sAlias + ".ORDER_ID AND OVR_SEC.LOGIN_NAME = N'" + oTools.CompileSQL(sLoginName) + "' ";
            sWhere += " OR OVR_SEC.LOGIN_NAME IS NOT NULL OR " + sAlias + ".ORDER_VIEW_ALL_RESOURCES = 1 ";
        }
    }

    /// <summary>The security module's tools: administrator rights, i.e. membership of the group ADMIN
    /// (USERS_IN_GROUP).</summary>
    public class Tools
    {
        Shared.Tools oTools;
        public Tools(ref Shared.Tools roTools) { oTools = roTools; }

        /// <summary>1 when the login is an administrator, 0 when not, -1 on error.</summary>
        public int GetAdminAccess(string sLoginName, ref string sErr)
        {
            try
            {
                return SrvDb.ToInt(SrvDb.Scalar(oTools, "SELECT COUNT(*) FROM USERS_IN_GROUP WHERE GROUP_CODE = '1' AND LOGIN_NAME = @p0", sLoginName ?? string.Empty)) > 0 ? 1 : 0;
            }
            catch (Exception ex) { sErr = ex.Message; return -1; }
        }
    }
}
