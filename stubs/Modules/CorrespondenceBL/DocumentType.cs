// Stand-in for the maker's CorrespondenceBL assembly: the object types that a correspondence can be
// linked to, numbered as the explorer's objects (Shared.Enumerators.Objects) that it compares them with.
using O = Shared.Enumerators.Objects;

namespace CorrespondenceBL
{
    public enum DocumentType
    {
        Document = (int)O.Document, Project = (int)O.Project, WBS = (int)O.WBS, Task = (int)O.Task, CR = (int)O.CR, CN = (int)O.CN, Part = (int)O.Part, BOM = (int)O.BOM,
        Transmittal = (int)O.Transmittal, Submittal = (int)O.Submittal, FactoryOrder = (int)O.FactoryOrder, Report = (int)O.Report,
        CertificationBreakdownStructure = (int)O.CBS, CorrespondenceSmartFolder = (int)O.CorrespondenceFolders
    }
}
