// Stand-in for the windows of the maker's Correspondence module that the program only opens: each
// shows its title and what it was given, and closes. A new correspondence is written in that module,
// so DocumentID and MailID come back as the caller set them (no new mail is made here).
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Modules;
using Shared;

namespace Correspondence
{
    public class frmMailPreview : StandInForm
    {
        public int DocumentID, iCorrespondenceId;
        public bool bIsCreator;

        public frmMailPreview(ref Tools oTools) : base("Correspondence") { }
    }

    public class frmNewCorrespondence : StandInForm
    {
        public int DocumentID, MailID, DocGenKey, FolderID, OrderID, ObjectType, Operation, MailDirection, ParentDocId, LinkCorrespodence,
            CallingFromExplore, CallingFromWorksspace, iCorrespondenceId, iGroupCorMailId, iParentCorMailId, iOrder_id;
        public string DocumentNo, OrderNo, FilePath, sGroupCaption;
        public bool bGenoFromPFExist, bOrderFromPFExist, bIsCreator, CalledFromDocUsageInfo;
        public DataSet InheritPrsnlFolder, PFProperties2Inherit, ODsRef;

        public frmNewCorrespondence(ref Tools oTools) : base("Correspondence") { }
    }

    public class frmSignatures : StandInForm
    {
        public bool bUserMaster;
        public string sLoginName;

        public frmSignatures(ref Tools oTools) : base("Signatures") { }
    }

    /// <summary>
    /// Asks what opening a BOM does (1 view the BOM, 2 its details, 3 its item details) and hands the answer to the
    /// explorer (its BOMAction); "remember" keeps it for the user (MESSAGE_SETTING.BOM_ACTION).
    /// </summary>
    public class frmMessageBox : Form
    {
        public frmMessageBox(ref Tools oTools, Form oExplorer)
        {
            Tools oSession = oTools;
            Text = "Open BOM"; Size = new Size(360, 200); StartPosition = FormStartPosition.CenterParent;
            var pnl = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown, Padding = new Padding(8) };
            var chkRemember = new CheckBox { Text = "Remember my choice", AutoSize = true };
            string[] aText = { "View the BOM", "BOM details", "Item details" };
            for (int i = 0; i < aText.Length; i++)
            {
                int iAction = i + 1;
                var btn = new Button { Text = aText[i], Width = 300 };
                btn.Click += (s, e) =>
                {
                    oExplorer?.GetType().GetProperty("BOMAction")?.SetValue(oExplorer, iAction);
                    if (chkRemember.Checked)
                    {
                        Db.Execute(oSession, "DELETE FROM MESSAGE_SETTING WHERE LOGIN_NAME = @p0", oSession.LoginName);
                        Db.Execute(oSession, "INSERT INTO MESSAGE_SETTING (LOGIN_NAME, BOM_ACTION) VALUES (@p0, @p1)", oSession.LoginName, iAction.ToString());
                    }
                    DialogResult = DialogResult.OK;
                };
                pnl.Controls.Add(btn);
            }
            pnl.Controls.Add(chkRemember);
            Controls.Add(pnl);
        }
    }
}
