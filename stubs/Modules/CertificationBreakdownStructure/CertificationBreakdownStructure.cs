// Stand-in for the maker's CertificationBreakdownStructure module: its main window is only opened, and shows
// its title and what it was given.
using Modules;
using Shared;

namespace CertificationBreakdownStructure
{
    public class frmCBSMain : StandInForm
    {
        public frmCBSMain(ref Tools oTools, int iObjectID) : base("Certification Breakdown Structure", iObjectID) { }
    }
}
