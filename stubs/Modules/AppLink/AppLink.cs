// Stand-in for the maker's AppLink assembly (the links to Outlook and AutoCAD running on the desktop).
// Neither application can run here, so the links find no selected mails and no drawing.
using System.Data;

namespace AppLink
{
    public class WrenchOutlookLink
    {
        public enum SaveAsType { OUTLOOKMSG }

        /// <summary>The mails selected in Outlook, one row each in table "MailDetails"; none here, as Outlook is absent.</summary>
        public DataSet Get_SelectedMails(int iMode, SaveAsType eSaveAs, int iSaveFiles, ref string rsErr)
        {
            var oDs = new DataSet();
            DataTable dt = oDs.Tables.Add("MailDetails");
            foreach (string sCol in new[] { "Subject", "SenderName", "ReceivedTime", "To", "CC", "Body", "FilePath" })
                dt.Columns.Add(sCol);
            rsErr = "Outlook is not available on this machine.";
            return oDs;
        }

        public DataSet Get_SelectedMails(int iMode, out string rsErr)
        {
            rsErr = string.Empty;
            return Get_SelectedMails(iMode, SaveAsType.OUTLOOKMSG, 0, ref rsErr);
        }
    }

    public class WrenchAutoCADLink
    {
    }
}
