using System.Data;
using Nucleus_GateWay;
using Shared;
using Xunit;
using RC = Shared.NucleusEnumerators.ReturnCode_Nucleus;

namespace WrenchENT.Tests
{
    /// <summary>The gateway (stubs/Nucleus_GateWay) on a fresh server.</summary>
    public class GatewayTests
    {
        [Fact]
        public void Login_admits_the_seeded_admin_and_refuses_a_wrong_password_and_any_licence()
        {
            Tools oTools = TestServer.NewTools();
            var oAC = new cAccessControl(ref oTools);
            string sToken = "", sLoginId = "", sLang = "", sErr = "";
            int iFlag = -1;
            Assert.Equal(RC.Fail, oAC.Login(1, "admin", "Admin", "ws", "host", ref sToken, ref sLoginId, ref iFlag, ref sLang, ref sErr));
            Assert.Equal((int)IntDetails.UserLoginAction.NOT_ALLOWED, iFlag);
            Assert.Equal("", sToken);
            Assert.Equal(RC.Success, oAC.Login(1, "ADMIN", "admin", "ws", "host", ref sToken, ref sLoginId, ref iFlag, ref sLang, ref sErr));
            Assert.Equal((int)IntDetails.UserLoginAction.ALLOWED, iFlag);
            Assert.Equal("admin", sLoginId);
            string sValue = "";
            Assert.Equal(1, oTools.GetFieldValue("LOGIN_NAME", "USER_LOG", "SESSION_TOKEN = '" + sToken + "'", ref sValue, ref sErr));
            Assert.Equal("admin", sValue);
            DataSet oDs = null;
            Assert.NotEqual(RC.Success, oAC.GetLicenseDetails(ref oDs, ref sErr));
        }

        [Fact]
        public void Folder_rule_with_a_wrong_column_is_invalid()
        {
            Tools oTools = TestServer.NewTools();
            var oUt = new cUtilities(ref oTools);
            bool bOk = false;
            string sErr = "";
            oUt.ValidatePersonalFolderRuleCriteria(999, "", 0, "[DOC_NO] = 'A-1'", ref bOk, ref sErr);
            Assert.True(bOk, sErr);
            oUt.ValidatePersonalFolderRuleCriteria(999, "", 0, "[DOC_NOPE] = 'A-1'", ref bOk, ref sErr);
            Assert.False(bOk);
        }
    }
}
