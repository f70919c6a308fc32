/*
 * Carries one calDue flag and raises PropertyChanged only when an assignment changes it.
 */
using System;
using System.ComponentModel;

namespace BrivaTia.v101.Concretes
{
    public class ServiceError : INotifyPropertyChanged
    {
        private bool _calDue;

        public bool calDue
        {
            get { return _calDue; }
            set
            {
                // The equality check makes repeated writes of the same value silent; only a switch
                // from false to true or from true to false notifies.
                if (_calDue == value) return;
                _calDue = value;
                NotifyServiceErrorChanged(PropertyChangeArgs.calDue);
            }
        }

        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        protected void NotifyServiceErrorChanged(PropertyChangedEventArgs eventArgs)
        {
            PropertyChanged?.Invoke(this, eventArgs);
        }
    }
}
