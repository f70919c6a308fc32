/*
 * Holds summary figures for one download batch: its name, how many locations and records it
 * covers, and its oldest and newest record times. Each setter compares the incoming value with the
 * stored one and returns early when they match. As a result, PropertyChanged fires only when a
 * value really changes, and bound views refresh only then.
 */
using System;
using System.ComponentModel;
using BrivaTia.v101.Concretes;

namespace BrivaTia.v101.Concretes.DataDownload
{
    public class BatchDataStats : INotifyPropertyChanged
    {
        private string _batchNameBacking;
        public string BatchName
        {
            get { return this._batchNameBacking; }
            set
            {
                // Ordinal comparison is case-sensitive, so changing "Batch" to "batch" counts as a
                // change and notifies.
                if (string.Equals(this._batchNameBacking, value, StringComparison.Ordinal))
                    return;

                this._batchNameBacking = value;
                this.OnPropertyChanged(PropertyChangeArgs.BatchName);
            }
        }

        private int _locationCountBacking;
        public int LocationCount
        {
            get { return this._locationCountBacking; }
            set
            {
                if (this._locationCountBacking == value)
                    return;

                this._locationCountBacking = value;
                this.OnPropertyChanged(PropertyChangeArgs.LocationCount);
            }
        }

        private DateTime? _newestRecordTimestampBacking;
        public DateTime? NewestRecordTimestamp
        {
            get { return this._newestRecordTimestampBacking; }
            set
            {
                // Nullable.Equals treats two nulls as equal and a null against a time as
                // different, so clearing a set timestamp to null notifies exactly once.
                if (Nullable.Equals(this._newestRecordTimestampBacking, value))
                    return;

                this._newestRecordTimestampBacking = value;
                this.OnPropertyChanged(PropertyChangeArgs.NewestRecordTimestamp);
            }
        }

        private DateTime? _oldestRecordTimestampBacking;
        public DateTime? OldestRecordTimestamp
        {
            get { return this._oldestRecordTimestampBacking; }
            set
            {
                if (Nullable.Equals(this._oldestRecordTimestampBacking, value))
                    return;

                this._oldestRecordTimestampBacking = value;
                this.OnPropertyChanged(PropertyChangeArgs.OldestRecordTimestamp);
            }
        }

        private int _recordCountBacking;
        public int RecordCount
        {
            get { return this._recordCountBacking; }
            set
            {
                if (this._recordCountBacking == value)
                    return;

                this._recordCountBacking = value;
                this.OnPropertyChanged(PropertyChangeArgs.RecordCount);
            }
        }

        /// <summary>
        /// The field: target puts the attribute on the event's backing delegate field, so
        /// serializers that honor NonSerialized skip the subscribed handlers.
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(PropertyChangedEventArgs eventArgs)
        {
            // Copying the handler to a local keeps the null check and the call on the same
            // delegate, even if a handler unsubscribes from another thread between them.
            var changedEvent = this.PropertyChanged;
            if (changedEvent == null)
                return;

            changedEvent(this, eventArgs);
        }
    }
}
