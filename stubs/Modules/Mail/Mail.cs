// Stand-in for the maker's Mail module assembly (namespace Mail): windows the program only opens.
using Shared;
using Modules;

namespace Mail
{
    public class frmInternalMail : StandInForm { public frmInternalMail(ref Tools oTools) : base("Mail") { } }
    public class frmViewMail : StandInForm { public frmViewMail(ref Tools oTools, int iMailId) : base("View Mail", iMailId) { } }

    public class frmExternalMailConfigure : StandInForm
    {
        public string sCurrentLoginName = string.Empty;
        public frmExternalMailConfigure(ref Tools oTools, int iAllowInternalMail, int iAllowExternalMail, int iAllowSMS, int iCtrlSettings, int iPrefix)
            : base("Mail Configuration", iAllowInternalMail, iAllowExternalMail, iAllowSMS, iCtrlSettings, iPrefix) { }
    }
}
