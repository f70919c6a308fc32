/*
 * Event payload carrying the group summaries produced by an Active Directory group query.
 */
using System;
using System.Collections.ObjectModel;

namespace QuaveTix.Authentication
{
    public class ActiveDirectoryGroupSummaryQueryCompletedEventArgs : EventArgs
    {
        public ObservableCollection<ActiveDirectoryGroupSummary> ActiveDirectoryGroupSummaries { get; set; }
    }
}
