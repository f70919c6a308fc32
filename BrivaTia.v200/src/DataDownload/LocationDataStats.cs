/*
 * Holds change-notifying statistics for one location in a download: its full name, short name,
 * group name, number, and record count. Every setter follows the same pattern. It skips values
 * equal to the current one, stores the new value, and then calls OnPropertyChanged with the name
 * and the old and new values. That method does not raise PropertyChanged itself. It passes a
 * callback that does so to PropertyChangedNotificationInterceptor.Intercept. ToString gives a
 * short name-and-count summary.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace BrivaTia.v200.Concretes.DataDownload
{
    public class LocationDataStats : INotifyPropertyChanged
    {
        private string _LocationName;
        public string LocationName
        {
            get => _LocationName;
            set
            {
                // Ordinal comparison means a change only in letter case still counts as a change
                // and is reported. Reassigning an identical string, or null over null, is ignored.
                if (string.Equals(this._LocationName, value, StringComparison.Ordinal)) { return; }

                // The value is captured before the field write and again after it, so the
                // interceptor receives the pair as it was and as it is now.
                var before = this.LocationName;
                this._LocationName = value;
                var after = this.LocationName;

                OnPropertyChanged(nameof(LocationName), before, after);
            }
        }

        private string _LocationShortName;
        public string LocationShortName
        {
            get => _LocationShortName;
            set
            {
                if (string.Equals(this._LocationShortName, value, StringComparison.Ordinal)) { return; }

                var before = this.LocationShortName;
                this._LocationShortName = value;
                var after = this.LocationShortName;

                OnPropertyChanged(nameof(LocationShortName), before, after);
            }
        }

        private string _GroupName;
        public string GroupName
        {
            get => _GroupName;
            set
            {
                if (string.Equals(this._GroupName, value, StringComparison.Ordinal)) { return; }

                var before = this.GroupName;
                this._GroupName = value;
                var after = this.GroupName;

                OnPropertyChanged(nameof(GroupName), before, after);
            }
        }

        private int _LocationNumber;
        public int LocationNumber
        {
            get => _LocationNumber;
            set
            {
                // An int compare. Setting 5 when 5 is already stored returns here, so no
                // notification is sent.
                if (this._LocationNumber == value) { return; }

                var before = this.LocationNumber;
                this._LocationNumber = value;
                var after = this.LocationNumber;

                OnPropertyChanged(nameof(LocationNumber), before, after);
            }
        }

        private int _RecordCount;
        public int RecordCount
        {
            get => _RecordCount;
            set
            {
                if (this._RecordCount == value) { return; }

                var before = this.RecordCount;
                this._RecordCount = value;
                var after = this.RecordCount;

                OnPropertyChanged(nameof(RecordCount), before, after);
            }
        }

        /// <summary>
        /// For example, LocationName "Freezer A" with RecordCount 42 gives "Location: Freezer A,
        /// Counts: 42". A null name leaves an empty gap after "Location: ".
        /// </summary>
        public override string ToString()
        {
            return $"Location: {LocationName}, Counts: {RecordCount}";
        }

        #region INotifyPropertyChanged

        // Declaring the event
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        // Creating the method to raise that event.
        protected void NotifyPropertyChanged(string propertyName)
        {
            // Reading the event into a local first protects the invoke from a handler being
            // removed after the null check.
            PropertyChangedEventHandler handler = PropertyChanged;
            handler?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        protected void OnPropertyChanged(string propertyName, object before, object after)
        {
            // The closure keeps propertyName, so the interceptor can trigger the normal event by
            // calling it with no arguments.
            void HandleOnPropertyChanged()
            {
                NotifyPropertyChanged(propertyName);
            }
            // Whether the event is raised depends on Intercept calling HandleOnPropertyChanged.
            PropertyChangedNotificationInterceptor.Intercept(this, HandleOnPropertyChanged, propertyName, before, after);
        }

        #endregion
    }
}
