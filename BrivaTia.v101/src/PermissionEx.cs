/*
 * Holds a single execute flag, defaulting to false, and raises PropertyChanged only when an
 * assignment changes it.
 */
using System;
using System.ComponentModel;

namespace BrivaTia.v101.Concretes
{
    public class PermissionEx : INotifyPropertyChanged
    {
        private bool _execute;

        public bool execute
        {
            get { return _execute; }
            set
            {
                // Reassigning the same value does nothing, so repeated updates with identical data
                // produce no events.
                if (_execute == value) return;
                _execute = value;
                NotifyPermissionExChanged(PropertyChangeArgs.execute);
            }
        }

        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        protected void NotifyPermissionExChanged(PropertyChangedEventArgs eventArgs)
        {
            PropertyChanged?.Invoke(this, eventArgs);
        }
    }
}
