// Stand-in for the maker's EngineeringBLL assembly: the saved correspondence search definitions
// that the explorer tells apart from other saved searches (CRITERIA_ID).
namespace EngineeringBLL
{
    public class EngrSearchEncrypt
    {
        public enum CorrSavedSrchDefinitions { SearchCriteria = 1, SearchIncoming, SearchLinks, SearchMOM, SearchWork, SearchOutgoing, SearchAdvanceOutgoing }
    }
}
