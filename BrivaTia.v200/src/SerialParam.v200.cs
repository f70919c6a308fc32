/*
 * Holds serial-line settings: an enable flag, baud rate, data bits, parity and stop bits. Each
 * setter notifies only when the value actually changes, then sends the name with old and new
 * values through OnPropertyChanged to PropertyChangedNotificationInterceptor.Intercept. Intercept
 * holds the delegate that raises PropertyChanged, so the event fires only when it runs that
 * delegate. The setters accept any int or string without range or format checks. Subscriptions go
 * through an atomic compare-and-swap loop on one delegate field.
 */
namespace BrivaTia.v200.Concretes
{
    using System;
    using System.ComponentModel;
    using System.Threading;

    public class SerialParam : INotifyPropertyChanged
    {
        /// <summary>
        /// NonSerialized keeps the subscriber list out of serializers that honour the attribute.
        /// </summary>
        [NonSerialized]
        private PropertyChangedEventHandler propertyChangedHandler;
        private bool enableValue;
        private int baudValue;
        private int dataBitsValue;
        private string parityValue;
        private int stopBitsValue;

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

        public int baud
        {
            get
            {
                return this.baudValue;
            }
            set
            {
                // The setter takes any int, including zero or negatives, and notifies whenever it
                // differs; e.g. 9600 to 19200 passes boxed 9600 and 19200 as before and after.
                if (this.baudValue != value)
                {
                    object before = this.baud;
                    this.baudValue = value;
                    object after = this.baud;
                    this.OnPropertyChanged("baud", before, after);
                }
            }
        }

        public int dataBits
        {
            get
            {
                return this.dataBitsValue;
            }
            set
            {
                if (this.dataBitsValue != value)
                {
                    object before = this.dataBits;
                    this.dataBitsValue = value;
                    object after = this.dataBits;
                    this.OnPropertyChanged("dataBits", before, after);
                }
            }
        }

        public string parity
        {
            get
            {
                return this.parityValue;
            }
            set
            {
                // parity is compared ordinally, so a value differing only in letter case, or null
                // versus "", counts as a change and notifies.
                if (!string.Equals(this.parityValue, value, StringComparison.Ordinal))
                {
                    object before = this.parity;
                    this.parityValue = value;
                    object after = this.parity;
                    this.OnPropertyChanged("parity", before, after);
                }
            }
        }

        public int stopBits
        {
            get
            {
                return this.stopBitsValue;
            }
            set
            {
                // stopBits is a whole number, so no fractional value can be stored.
                if (this.stopBitsValue != value)
                {
                    object before = this.stopBits;
                    this.stopBitsValue = value;
                    object after = this.stopBits;
                    this.OnPropertyChanged("stopBits", before, after);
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
                    // The combined list is installed only if the field still holds the snapshot,
                    // so concurrent adds are not lost.
                    PropertyChangedEventHandler handler3 = (PropertyChangedEventHandler) Delegate.Combine(comparand, value);
                    propertyChanged = Interlocked.CompareExchange<PropertyChangedEventHandler>(ref this.propertyChangedHandler, handler3, comparand);
                    // On a mismatch the loop retries with the newer list that CompareExchange
                    // returned.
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
                    // Remove uses the same loop; removing the final handler leaves the field null.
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
            // The delegate captures only the name, so subscribers never see the before and after
            // values passed to the interceptor.
            Action invoker = new Action(() => this.RaisePropertyChanged(propertyName));
            PropertyChangedNotificationInterceptor.Intercept(this, invoker, propertyName, before, after);
        }

        protected void RaisePropertyChanged(string propertyName)
        {
            // Taking a local copy keeps a concurrent remove from nulling the field between the
            // check and the invocation.
            PropertyChangedEventHandler propertyChanged = this.propertyChangedHandler;
            if (propertyChanged != null)
            {
                propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
