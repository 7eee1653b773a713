// Stand-in for the maker's Masters module assembly (namespace Masters): windows the program only opens.
using Shared;
using Modules;

namespace Masters
{
    public class frmControlsettingsContainer : StandInForm { public frmControlsettingsContainer(ref Tools oTools) : base("Control Settings") { } }
}
