/*
 * Holds the third-party settings: an enable flag and a port number. Each setter notifies only on a
 * real change, sending the name and old and new values through OnPropertyChanged to
 * PropertyChangedNotificationInterceptor.Intercept. PropertyChanged is raised only when Intercept
 * runs the supplied delegate. Subscribers are stored in one delegate field updated by a
 * compare-and-swap loop.
 */
namespace BrivaTia.v200.Concretes
{
    using System;
    using System.ComponentModel;
    using System.Threading;

    public class ThirdPartyParam : INotifyPropertyChanged
    {
        /// <summary>
        /// NonSerialized keeps event subscribers out of serializers that honour the attribute.
        /// </summary>
        [NonSerialized]
        private PropertyChangedEventHandler propertyChangedHandler;
        private bool enableValue;
        private int portValue;

        public bool enable
        {
            get
            {
                return this.enableValue;
            }
            set
            {
                if (this.enableValue != value)
                {
                    object before = this.enable;
                    this.enableValue = value;
                    object after = this.enable;
                    this.OnPropertyChanged("enable", before, after);
                }
            }
        }

        public int port
        {
            get
            {
                return this.portValue;
            }
            set
            {
                // Any int is accepted, including 0 or values outside the usual port range; only a
                // differing value triggers notification.
                if (this.portValue != value)
                {
                    object before = this.port;
                    this.portValue = value;
                    object after = this.port;
                    this.OnPropertyChanged("port", before, after);
                }
            }
        }

        public event PropertyChangedEventHandler PropertyChanged
        {
            add
            {
                PropertyChangedEventHandler propertyChanged = this.propertyChangedHandler;
                while (true)
                {
                    PropertyChangedEventHandler comparand = propertyChanged;
                    // The combined list is swapped in only if the field has not changed since it
                    // was read.
                    PropertyChangedEventHandler handler3 = (PropertyChangedEventHandler) Delegate.Combine(comparand, value);
                    propertyChanged = Interlocked.CompareExchange<PropertyChangedEventHandler>(ref this.propertyChangedHandler, handler3, comparand);
                    // A mismatch means another thread won the race, and the loop retries from that
                    // newer list.
                    if (ReferenceEquals(propertyChanged, comparand))
                    {
                        return;
                    }
                }
            }
            remove
            {
                PropertyChangedEventHandler propertyChanged = this.propertyChangedHandler;
                while (true)
                {
                    PropertyChangedEventHandler comparand = propertyChanged;
                    // Remove uses the same retry loop, leaving null when the last handler goes.
                    PropertyChangedEventHandler handler3 = (PropertyChangedEventHandler) Delegate.Remove(comparand, value);
                    propertyChanged = Interlocked.CompareExchange<PropertyChangedEventHandler>(ref this.propertyChangedHandler, handler3, comparand);
                    if (ReferenceEquals(propertyChanged, comparand))
                    {
                        return;
                    }
                }
            }
        }

        protected void OnPropertyChanged(string propertyName, object before, object after)
        {
            // The interceptor decides whether and when the captured delegate raises the event.
            Action invoker = new Action(() => this.RaisePropertyChanged(propertyName));
            PropertyChangedNotificationInterceptor.Intercept(this, invoker, propertyName, before, after);
        }

        protected void RaisePropertyChanged(string propertyName)
        {
            // The local copy protects against a concurrent remove nulling the field mid-call.
            PropertyChangedEventHandler propertyChanged = this.propertyChangedHandler;
            if (propertyChanged != null)
            {
                propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
