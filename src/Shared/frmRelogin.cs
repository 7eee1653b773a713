using System;
using System.Drawing;
using System.Windows.Forms;

namespace Shared
{
    /// <summary>
    /// Asks the logged-in user for the password again when the session has expired (Tools.Relogin
    /// checks it). bAllowCancel: whether the user may close it without logging in again.
    /// </summary>
    public class frmRelogin : Form
    {
        #region Controls

        readonly TextBox txtPassword = new TextBox { UseSystemPasswordChar = true, Location = new Point(100, 62), Width = 200, Name = "txtPassword" };
        readonly Button btnOK = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(144, 100), Name = "btnOK" };
        readonly Button btnCancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(225, 100), Name = "btnCancel" };

        #endregion

        #region Properties

        /// <summary>The password typed in.</summary>
        public string Password
        {
            get { return txtPassword.Text; }
        }

        #endregion

        #region Constructor and events

        public frmRelogin(string sLoginName, string sUserName, string sPassword, string sApplicationName, bool bAllowCancel)
        {
            Name = "frmRelogin";
            Text = sApplicationName;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            MaximizeBox = MinimizeBox = false;
            ClientSize = new Size(320, 140);
            Controls.Add(new Label { Text = "Session expired. Log in again as " + (string.IsNullOrEmpty(sUserName) ? sLoginName : sUserName) + " (" + sLoginName + ").", Location = new Point(12, 12), Size = new Size(296, 40) });
            Controls.Add(new Label { Text = "Password", Location = new Point(12, 65), AutoSize = true });
            Controls.AddRange(new Control[] { txtPassword, btnOK, btnCancel });
            btnCancel.Enabled = bAllowCancel;
            AcceptButton = btnOK;
            CancelButton = btnCancel;
            Shown += new EventHandler(frmRelogin_Shown);
        }

        /// <summary>The password box is cleared and focused each time the window shows.</summary>
        private void frmRelogin_Shown(object sender, EventArgs e)
        {
            txtPassword.Clear();
            txtPassword.Focus();
        }

        #endregion
    }
}
