/*
 * Holds a single change-notifying flag, enable, and exposes it through INotifyPropertyChanged. The
 * setter does nothing when the value is unchanged. Otherwise it records the old and new values
 * around the store and passes them, with the property name, to OnPropertyChanged.
 * OnPropertyChanged wraps the event raise in a lambda for
 * PropertyChangedNotificationInterceptor.Intercept. Subscribers live in one delegate field that is
 * updated by lock-free compare-and-swap loops.
 */
namespace BrivaTia.v200.Concretes
{
    using System.ComponentModel;

    public class BluetoothParam : INotifyPropertyChanged
    {
        private bool enable_Field;

        public bool enable
        {
            get
            {
                return this.enable_Field;
            }
            set
            {
                // Assigning the current value returns here without notifying, so true to true does
                // nothing. Going from false to true passes a boxed false and a boxed true as
                // before and after.
                if ((this.enable_Field.Equals(value) == false))
                {
                    object enableRef = this.enable;
                    this.enable_Field = value;
                    object enableRef1 = this.enable;
                    this.OnPropertyChanged("enable", enableRef, enableRef1);
                }
            }
        }

        [System.NonSerializedAttribute()]
        private PropertyChangedEventHandler propertyChangedField;

        public event PropertyChangedEventHandler PropertyChanged
        {
            add
            {
                // The add accessor builds a combined list from a snapshot and installs it only if
                // the field still holds that snapshot. If another thread changed the field first,
                // it retries with the value that thread left there.
                PropertyChangedEventHandler handler = this.propertyChangedField;
                PropertyChangedEventHandler eventHandler;
                do
                {
                    eventHandler = handler;
                    PropertyChangedEventHandler handler2 = ((PropertyChangedEventHandler)(System.Delegate.Combine(eventHandler, value)));
#pragma warning disable 420
                    handler = System.Threading.Interlocked.CompareExchange(ref this.propertyChangedField, handler2, eventHandler);
#pragma warning restore 420
                }
                while ((object)handler != (object)eventHandler);
            }
            remove
            {
                PropertyChangedEventHandler handler = this.propertyChangedField;
                PropertyChangedEventHandler eventHandler;
                do
                {
                    eventHandler = handler;
                    PropertyChangedEventHandler handler2 = ((PropertyChangedEventHandler)(System.Delegate.Remove(eventHandler, value)));
#pragma warning disable 420
                    handler = System.Threading.Interlocked.CompareExchange(ref this.propertyChangedField, handler2, eventHandler);
#pragma warning restore 420
                }
                while ((object)handler != (object)eventHandler);
            }
        }

        protected void RaisePropertyChanged(string propertyName)
        {
            // The local copy stops a concurrent removal of the last handler from turning the field
            // to null between the check and the call.
            PropertyChangedEventHandler propertyChanged = this.propertyChangedField;
            if ((propertyChanged != null))
            {
                propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        protected void OnPropertyChanged(string propertyName, object before, object after)
        {
            // The raise is only handed over as a lambda, so whether and when PropertyChanged fires
            // depends on Intercept.
            PropertyChangedNotificationInterceptor.Intercept(this, () =>
            {
                RaisePropertyChanged(propertyName);
            }, propertyName, before, after);
        }
    }
}
