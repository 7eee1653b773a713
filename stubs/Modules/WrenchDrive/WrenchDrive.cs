// Stand-in for the maker's WrenchDrive module assembly (namespace WrenchDrive): the cloud drive's security flags.
// There is no WrenchDrive service here, so a flag is refused with a message saying so.
using Shared;

namespace WrenchDrive
{
    public class WrenchDrive
    {
        Tools oTools;
        public WrenchDrive(ref Tools roTools) { oTools = roTools; }

        public FunctionReturn CreateWrenchDriveSecurityFlag(int iObjectId, NucleusEnumerators.Nucleus_Objects eObject, int iOrderId, NucleusEnumerators.Utilities.WrenchDriveSecurityOperation eOperation, string sLoginName, string sRemark)
        {
            return new FunctionReturn { FunctionResult = FunctionReturn.Result.Error, Message = "WrenchDrive is not available on this server; no security flag was set for " + eObject + " " + iObjectId + "." };
        }
    }
}
