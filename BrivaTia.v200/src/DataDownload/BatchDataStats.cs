/*
 * Holds change-notifying statistics for one downloaded batch: its name, how many locations and
 * records it covers, and the oldest and newest record timestamps. Each setter returns early when
 * the value is unchanged. Otherwise it stores the value and passes the property name with the old
 * and new values to OnPropertyChanged. OnPropertyChanged wraps the raising of PropertyChanged in a
 * local callback and hands it to PropertyChangedNotificationInterceptor.Intercept, so
 * PropertyChanged fires only through that callback.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace BrivaTia.v200.Concretes.DataDownload
{
    public class BatchDataStats : INotifyPropertyChanged
    {
        private string _BatchName;
        public string BatchName
        {
            get => _BatchName;
            set
            {
                // Ordinal comparison is case-sensitive, so "Batch1" to "batch1" counts as a
                // change, while setting the same string again, or null over null, sends no
                // notification.
                if (string.Equals(this._BatchName, value, StringComparison.Ordinal)) { return; }

                // The old value is read before the field write and the new one after it, so the
                // interceptor gets both sides of the change.
                var before = this.BatchName;
                this._BatchName = value;
                var after = this.BatchName;

                OnPropertyChanged(nameof(BatchName), before, after);
            }
        }

        private int _LocationCount;
        public int LocationCount
        {
            get => _LocationCount;
            set
            {
                // Assigning the value already held returns here, so repeated assignments of the
                // same count produce no event.
                if (this._LocationCount == value) { return; }

                var before = this.LocationCount;
                this._LocationCount = value;
                var after = this.LocationCount;

                OnPropertyChanged(nameof(LocationCount), before, after);
            }
        }

        private DateTime? _NewestRecordTimestamp;
        public DateTime? NewestRecordTimestamp
        {
            get => _NewestRecordTimestamp;
            set
            {
                // Nullable.Equals treats two nulls as equal and null against a date as different,
                // so clearing a set timestamp notifies but clearing an empty one does not.
                if (Nullable.Equals(this._NewestRecordTimestamp, value)) { return; }

                var before = this.NewestRecordTimestamp;
                this._NewestRecordTimestamp = value;
                var after = this.NewestRecordTimestamp;

                OnPropertyChanged(nameof(NewestRecordTimestamp), before, after);
            }
        }

        private DateTime? _OldestRecordTimestamp;
        public DateTime? OldestRecordTimestamp
        {
            get => _OldestRecordTimestamp;
            set
            {
                if (Nullable.Equals(this._OldestRecordTimestamp, value)) { return; }

                var before = this.OldestRecordTimestamp;
                this._OldestRecordTimestamp = value;
                var after = this.OldestRecordTimestamp;

                OnPropertyChanged(nameof(OldestRecordTimestamp), before, after);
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

        #region INotifyPropertyChanged

        // Declaring the event
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        // Creating the method to raise that event.
        protected void NotifyPropertyChanged(string propertyName)
        {
            // Copying the delegate first means a handler removed between the null check and the
            // call cannot cause a null dereference.
            PropertyChangedEventHandler handler = PropertyChanged;
            handler?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        protected void OnPropertyChanged(string propertyName, object before, object after)
        {
            // The local function captures propertyName, so the interceptor can raise the standard
            // event later without being given the name separately.
            void HandleOnPropertyChanged()
            {
                NotifyPropertyChanged(propertyName);
            }
            // PropertyChanged is raised only if Intercept invokes the supplied callback.
            PropertyChangedNotificationInterceptor.Intercept(this, HandleOnPropertyChanged, propertyName, before, after);
        }

        #endregion
    }
}
