// Stand-in for the maker's Mail module assembly (namespace Mail): windows the program only opens; the mail
// window asks the main window for the mail configuration (Tools.oExternalMail), where the user's mail check
// interval is kept (USER_MSTR.MAIL_INTERVAL) and handed to the session (Tools.iMailIntervel).
using System;
using System.Windows.Forms;
using Shared;
using Modules;

namespace Mail
{
    public class frmInternalMail : StandInForm
    {
        public frmInternalMail(ref Tools oTools) : base("Mail")
        {
            Tools oSession = oTools;
            var btnConfigure = new Button { Text = "Mail Configuration...", Dock = DockStyle.Top };
            btnConfigure.Click += (s, e) => { if (oSession.oExternalMail != null) oSession.oExternalMail(this, EventArgs.Empty); };
            Controls.Add(btnConfigure);
        }
    }

    public class frmViewMail : StandInForm { public frmViewMail(ref Tools oTools, int iMailId) : base("View Mail", iMailId) { } }

    /// <summary>The mail configuration: the login's mail check interval in minutes (ticks of the main window's
    /// mail timer; 0: no background mailing), read from and saved to USER_MSTR; Save hands it to the session.</summary>
    public class frmExternalMailConfigure : StandInForm
    {
        public string sCurrentLoginName = string.Empty;
        readonly TextBox txtMailInterval = new TextBox { Dock = DockStyle.Top };

        public frmExternalMailConfigure(ref Tools oTools, int iAllowInternalMail, int iAllowExternalMail, int iAllowSMS, int iCtrlSettings, int iPrefix)
            : base("Mail Configuration", iAllowInternalMail, iAllowExternalMail, iAllowSMS, iCtrlSettings, iPrefix)
        {
            Tools oSession = oTools;
            var btnSave = new Button { Text = "Save", Dock = DockStyle.Bottom };
            btnSave.Click += (s, e) =>
            {
                int iInterval;
                if (!int.TryParse(txtMailInterval.Text.Trim(), out iInterval) || iInterval < 0) { MessageBox.Show("Enter a number of minutes (0: never).", Text); return; }
                SrvDb.Execute(oSession, "UPDATE USER_MSTR SET MAIL_INTERVAL = @p0 WHERE LOGIN_NAME = @p1", iInterval, sCurrentLoginName);
                oSession.iMailIntervel = iInterval;
                DialogResult = DialogResult.OK;
            };
            Load += (s, e) => txtMailInterval.Text = Math.Max(0, SrvDb.ToInt(SrvDb.Scalar(oSession, "SELECT MAIL_INTERVAL FROM USER_MSTR WHERE LOGIN_NAME = @p0", sCurrentLoginName))).ToString();
            Controls.Add(txtMailInterval);
            Controls.Add(new Label { Text = "Check mail every (minutes; 0: never)", Dock = DockStyle.Top });
            Controls.Add(btnSave);
            AcceptButton = btnSave;
        }
    }
}
