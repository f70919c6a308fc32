/*
 * Holds four independent access flags, read, write, modify and remove, for one area. Each setter
 * stores the new value and raises PropertyChanged only when it differs from the current one.
 */
using System;
using System.ComponentModel;

namespace BrivaTia.v101.Concretes
{
    public class Permission : INotifyPropertyChanged
    {
        /// <summary>
        /// All flags default to false, so a fresh instance grants nothing until a flag is set.
        /// </summary>
        private bool _read;
        private bool _write;
        private bool _modify;
        private bool _remove;

        public bool read
        {
            get { return _read; }
            set
            {
                if (_read == value) return;
                _read = value;
                // The field is updated before notifying, so a handler that reads read back sees
                // the new value.
                NotifyPermissionChanged(PropertyChangeArgs.read);
            }
        }

        public bool write
        {
            get { return _write; }
            set
            {
                if (_write == value) return;
                _write = value;
                NotifyPermissionChanged(PropertyChangeArgs.write);
            }
        }

        public bool modify
        {
            get { return _modify; }
            set
            {
                if (_modify == value) return;
                _modify = value;
                NotifyPermissionChanged(PropertyChangeArgs.modify);
            }
        }

        public bool remove
        {
            get { return _remove; }
            set
            {
                if (_remove == value) return;
                _remove = value;
                NotifyPermissionChanged(PropertyChangeArgs.remove);
            }
        }

        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        protected void NotifyPermissionChanged(PropertyChangedEventArgs eventArgs)
        {
            // The null-conditional call reads the delegate once, so an instance with no
            // subscribers simply skips notification.
            PropertyChanged?.Invoke(this, eventArgs);
        }
    }
}
