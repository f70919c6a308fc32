/*
 * Stores a first and last name as two strings and raises PropertyChanged when either one changes.
 */
using System;
using System.ComponentModel;

namespace BrivaTia.v101.Concretes
{
    public class Name : INotifyPropertyChanged
    {
        private string _first;
        private string _last;

        public string first
        {
            get { return _first; }
            set
            {
                // Ordinal comparison treats a change in letter case alone, such as "ann" to "Ann",
                // as a change and raises the event. Setting null when the name is already null
                // raises nothing.
                if (string.Equals(_first, value, StringComparison.Ordinal)) return;
                _first = value;
                NotifyNameChanged(PropertyChangeArgs.first);
            }
        }

        public string last
        {
            get { return _last; }
            set
            {
                if (string.Equals(_last, value, StringComparison.Ordinal)) return;
                _last = value;
                NotifyNameChanged(PropertyChangeArgs.last);
            }
        }

        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        protected void NotifyNameChanged(PropertyChangedEventArgs eventArgs)
        {
            PropertyChanged?.Invoke(this, eventArgs);
        }
    }
}
