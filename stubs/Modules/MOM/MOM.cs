// Stand-in for the maker's MOM (minutes of meeting) module assembly (namespace MOM): windows the program only opens.
using Shared;
using Modules;

namespace MOM
{
    public class frmMOM : StandInForm
    {
        public bool CalledFromDocUsageInfo;
        public int CalledFromWorkspace, FromMail_Item_Not_In_WorkSpace, ShowButtons;
        public frmMOM(ref Tools oTools) : base("Minutes of Meeting") { }
        public frmMOM(ref Tools oTools, int iMOM_ID) : base("Minutes of Meeting", iMOM_ID) { }

        /// <summary>Shows the meeting given.</summary>
        public void Refresh(int iMOM_ID) { SetArgs(iMOM_ID); }
    }

    public class frmMOMPointsAdd : StandInForm
    {
        public int CallForEdit;
        public frmMOMPointsAdd(ref Tools oTools, int iMOM_ID, int iActionItemId, string sText) : base("MOM Action Item", iMOM_ID, iActionItemId, sText) { }
    }
}
