// Stand-in for the maker's WrenchBlog module assembly (namespace WrenchBlog): a window the program only opens.
using Shared;
using Modules;

namespace WrenchBlog
{
    public class frmBLOGMain : StandInForm { public frmBLOGMain(ref Tools oTools) : base("Wrench Blog") { } }
}
