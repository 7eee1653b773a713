// Stand-in for the gateway (Nucleus_GateWay): cAccessControl, the sign-in side of the server replacement.
// The password is checked against USER_MSTR (SHA-256 hex of the UTF-8 password); a session is a USER_LOG row
// with its token. Licences: nothing grants one, GetLicenseDetails always refuses.
using System;
using System.Data;
using Nucleus_GateWay.Network;
using System.Security.Cryptography;
using System.Text;
using RC = Shared.NucleusEnumerators.ReturnCode_Nucleus;

namespace Nucleus_GateWay
{
    public class cAccessControl
    {
        /// <summary>Minutes a session lives after its last activity.</summary>
        internal const int SessionMinutes = 60;
        internal const string OpenSession = "(LOGOUT_ON IS NULL OR LOGOUT_ON <= '1900-01-01 23:59:59')";

        Shared.Tools oTools;

        public cAccessControl(ref Shared.Tools roTools) { oTools = roTools; }

        internal static string Hash(string sPassword)
        {
            using (SHA256 oSha = SHA256.Create())
            {
                StringBuilder oSb = new StringBuilder();
                foreach (byte b in oSha.ComputeHash(Encoding.UTF8.GetBytes(sPassword ?? string.Empty))) oSb.Append(b.ToString("x2"));
                return oSb.ToString();
            }
        }

        /// <summary>
        /// Signs in with login name and password. Success: sToken is the new session's token, sLoginId the login name as
        /// stored, iActionFlag ALLOWED. A wrong name or password gives Fail with rsError set.
        /// </summary>
        public RC Login(int iServerID, string sLoginName, string sPassword, string sWorkStationId, string sWorkStationName, ref string sToken, ref string sLoginId, ref int iActionFlag, ref string sLanguage, ref string rsError)
        {
            try
            {
                DataTable oDt = GatewayDb.Query(oTools, "SELECT LOGIN_NAME, PASSWORD, TEMP_PASSWORD FROM USER_MSTR WHERE LOGIN_NAME = @p0 COLLATE NOCASE", (sLoginName ?? string.Empty).Trim());
                string sHash = Hash(sPassword);
                if (oDt.Rows.Count == 0 || !(sHash.Equals(GatewayDb.Str(oDt.Rows[0]["PASSWORD"]), StringComparison.OrdinalIgnoreCase)
                                            || sHash.Equals(GatewayDb.Str(oDt.Rows[0]["TEMP_PASSWORD"]), StringComparison.OrdinalIgnoreCase)))
                {
                    iActionFlag = (int)Shared.IntDetails.UserLoginAction.NOT_ALLOWED;
                    rsError = "The login name or the password is not correct.";
                    return RC.Fail;
                }
                sLoginId = GatewayDb.Str(oDt.Rows[0]["LOGIN_NAME"]);
                sToken = Guid.NewGuid().ToString();
                DateTime dtNow = DateTime.Now;
                GatewayDb.Execute(oTools, "INSERT INTO USER_LOG (LOGIN_NAME, LOGIN_ON, LOGOUT_ON, SESSION_TOKEN, LAST_ACTIVE_ON, WORKSTATION_ID, WORKSTATION_NAME) VALUES (@p0, @p1, @p2, @p3, @p1, @p4, @p5)",
                    sLoginId, dtNow, new DateTime(1900, 1, 1), sToken, sWorkStationId ?? string.Empty, sWorkStationName ?? string.Empty);
                iActionFlag = (int)Shared.IntDetails.UserLoginAction.ALLOWED;
                return RC.Success;
            }
            catch (Exception ex) { rsError = ex.Message; return RC.Fail; }
        }

        /// <summary>Sign-in with a one-time code: this server issues no codes, so it refuses.</summary>
        public RC Login(int iServerID, string sOTP, int iUserId, string sLoginName, string sPassword, string sWorkStationId, string sWorkStationName, ref string sToken, ref string sLoginId, ref int iActionFlag, ref string sLanguage, ref string rsError)
        {
            iActionFlag = (int)Shared.IntDetails.UserLoginAction.NOT_ALLOWED;
            rsError = "This server issues no one-time codes; sign in with your password.";
            return RC.Fail;
        }

        /// <summary>Sign-in with a one-time code only: this server issues no codes, so it refuses.</summary>
        public RC Login(int iServerID, string sOTP, string sLoginName, string sWorkStationId, string sWorkStationName, ref string sToken, ref string sLoginId, ref string sLanguage, ref string rsError)
        {
            rsError = "This server issues no one-time codes; sign in with your password.";
            return RC.Fail;
        }

        /// <summary>Closes the session of the token.</summary>
        public RC Logout(string sToken, ref string rsError)
        {
            try
            {
                if (GatewayDb.Execute(oTools, "UPDATE USER_LOG SET LOGOUT_ON = @p1 WHERE SESSION_TOKEN = @p0 AND " + OpenSession, sToken ?? string.Empty, DateTime.Now) > 0)
                    return RC.Success;
                rsError = "No open session has this token.";
                return RC.Fail;
            }
            catch (Exception ex) { rsError = ex.Message; return RC.Fail; }
        }

        /// <summary>When the session of oTools.sToken expires: its last activity plus SessionMinutes.</summary>
        public RC GetLoginTimeExpiry(ref DateTime dtExpiry, ref string sError)
        {
            try
            {
                DataTable oDt = GatewayDb.Query(oTools, "SELECT LAST_ACTIVE_ON FROM USER_LOG WHERE SESSION_TOKEN = @p0 AND " + OpenSession, oTools.sToken ?? string.Empty);
                if (oDt.Rows.Count == 0 || oDt.Rows[0][0] == DBNull.Value) { sError = "No open session has this token."; return RC.Fail; }
                dtExpiry = Convert.ToDateTime(oDt.Rows[0][0]).AddMinutes(SessionMinutes);
                return RC.Success;
            }
            catch (Exception ex) { sError = ex.Message; return RC.Fail; }
        }

        /// <summary>
        /// The login name of a live session (and its activity renewed), or null when the token's session is closed or expired.
        /// </summary>
        internal static string Session(Shared.Tools oTools, string sToken)
        {
            DataTable oDt = GatewayDb.Query(oTools, "SELECT LOGIN_NAME, LAST_ACTIVE_ON FROM USER_LOG WHERE SESSION_TOKEN = @p0 AND " + OpenSession, sToken ?? string.Empty);
            if (oDt.Rows.Count == 0 || oDt.Rows[0][1] == DBNull.Value || Convert.ToDateTime(oDt.Rows[0][1]).AddMinutes(SessionMinutes) < DateTime.Now) return null;
            GatewayDb.Execute(oTools, "UPDATE USER_LOG SET LAST_ACTIVE_ON = @p1 WHERE SESSION_TOKEN = @p0", sToken, DateTime.Now);
            return GatewayDb.Str(oDt.Rows[0][0]);
        }

        /// <summary>Licence details: this server grants no licence, so it always refuses with an empty DataSet.</summary>
        public RC GetLicenseDetails(ref DataSet oDsLicence, ref string sMessage)
        {
            oDsLicence = new DataSet();
            sMessage = "No licence is granted by this server.";
            return RC.LicenceExpire;
        }
    }
}
