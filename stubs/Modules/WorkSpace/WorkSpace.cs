// Stand-in for the maker's WorkSpace module assembly (namespace WorkSpace): the outbox prompt on exit, the
// "processing" notice, and the desktop window (which the program only opens).
using System.Drawing;
using System.Windows.Forms;
using Shared;
using Modules;

namespace WorkSpace
{
    public class frmWorkspaceMainUI : StandInForm { public frmWorkspaceMainUI(ref Tools oTools) : base("My Desktop") { } }

    /// <summary>Asks whether to exit with items still in the outbox: iSelectedValue 1 exits, 0 stays.</summary>
    public class frmMessage : Form
    {
        public int iSelectedValue;
        public frmMessage()
        {
            Text = "Outbox";
            ClientSize = new Size(360, 90);
            StartPosition = FormStartPosition.CenterScreen;
            var btnExit = new Button { Text = "Exit", Left = 190, Top = 55, DialogResult = DialogResult.OK };
            var btnStay = new Button { Text = "Cancel", Left = 272, Top = 55, DialogResult = DialogResult.Cancel };
            btnExit.Click += (s, e) => iSelectedValue = 1;
            Controls.AddRange(new Control[] { new Label { Text = "There are items in your outbox still being sent. Exit anyway?", Left = 12, Top = 12, Width = 336, Height = 36 }, btnExit, btnStay });
            AcceptButton = btnStay;
            CancelButton = btnStay;
        }
    }

    /// <summary>A "processing" notice shown while the program works.</summary>
    public class frmProcessing : Form
    {
        public frmProcessing()
        {
            Text = "Processing";
            ClientSize = new Size(240, 50);
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            StartPosition = FormStartPosition.CenterScreen;
            Controls.Add(new Label { Text = "Processing, please wait...", Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter });
        }
    }
}
