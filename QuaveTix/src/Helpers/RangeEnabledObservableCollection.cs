/*
 * Appends a batch of items and raises a single Reset change notification rather than one event per
 * added item.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;

namespace QuaveTix.Helpers
{
    public class RangeEnabledObservableCollection<T> : ObservableCollection<T>
    {
        public void InsertRange(IEnumerable<T> items)
        {
            this.CheckReentrancy();
            foreach (var item in items)
            {
                // Adding to the inner Items list raises no per-item events.
                this.Items.Add(item);
            }

            this.OnCollectionChanged(
            new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }      
    }
}
