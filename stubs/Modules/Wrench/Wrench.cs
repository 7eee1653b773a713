// Stand-in for the maker's Wrench global definitions (namespace Wrench): the document tabs and the workflow criteria
// of the explorer's folders. The criteria keep the order the explorer's range checks rely on
// (ALLRECIEVED < OVERDUE <= ALLRECIEVEDAPPROVAL).
namespace Wrench
{
    public static class Global
    {
        public enum DocTabs { MasterDocList = 0, Comm = 1, Hyperlink = 2, MasLink = 3, EmailList = 4, TransmittalList = 5, CorrespondenceList = 6, ChangeRequest = 7 }
        public enum WF_CRITERIA { MYPENDINGLIST = 1, ALLRECIEVED = 2, OVERDUE = 3, ALLRECIEVEDAPPROVAL = 4, ALLSENTNOTIFICATIONS = 5, MYCORRESPONDANCES = 6, MBOX = 7, MYMAILS = 8, MYWFTASKS = 9, MYINVOICES = 10 }
    }
}
