/*
 * Holds the record count for one location inside a room and formats itself as a one-line summary.
 * Each setter raises PropertyChanged only when it receives a value different from the stored one.
 */
using System;
using System.ComponentModel;
using BrivaTia.v101.Concretes;

namespace BrivaTia.v101.Concretes.DataDownload
{
    public class LocationDataStats : INotifyPropertyChanged
    {
        private string _locationNameBacking;
        public string LocationName
        {
            get { return this._locationNameBacking; }
            set
            {
                // Ordinal, case-sensitive comparison; RoomName follows the same rule.
                if (string.Equals(this._locationNameBacking, value, StringComparison.Ordinal))
                    return;

                this._locationNameBacking = value;
                this.OnPropertyChanged(PropertyChangeArgs.LocationName);
            }
        }

        private int _recordCountBacking;
        public int RecordCount
        {
            get { return this._recordCountBacking; }
            set
            {
                // Plain integer equality, so setting the same count again raises nothing.
                if (this._recordCountBacking == value)
                    return;

                this._recordCountBacking = value;
                this.OnPropertyChanged(PropertyChangeArgs.RecordCount);
            }
        }

        private string _roomNameBacking;
        public string RoomName
        {
            get { return this._roomNameBacking; }
            set
            {
                if (string.Equals(this._roomNameBacking, value, StringComparison.Ordinal))
                    return;

                this._roomNameBacking = value;
                this.OnPropertyChanged(PropertyChangeArgs.RoomName);
            }
        }

        /// <summary>
        /// Example: room "Lab", location "North" and 12 records give "Room: Lab, Location: North,
        /// Counts: 12"; a null name renders as an empty gap.
        /// </summary>
        public override string ToString()
        {
            return $"Room: {this.RoomName}, Location: {this.LocationName}, Counts: {this.RecordCount}";
        }

        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(PropertyChangedEventArgs eventArgs)
        {
            // The local copy means the handler checked for null is the one invoked, even if the
            // event is unsubscribed concurrently.
            var changedEvent = this.PropertyChanged;
            if (changedEvent == null)
                return;

            changedEvent(this, eventArgs);
        }
    }
}
