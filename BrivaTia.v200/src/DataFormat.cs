/*
 * Keeps three string settings, rawNorm, cumuDiff and normalizeUnits, each behind a setter that
 * notifies only when the text really differs. Each setter reads the old value through its getter,
 * stores the new one, and reads it back. It then passes the name, before and after values to
 * OnPropertyChanged, which defers the raise to PropertyChangedNotificationInterceptor.Intercept as
 * a lambda. The PropertyChanged event keeps its handlers in one delegate field changed by
 * compare-and-swap retry loops. RaisePropertyChanged invokes a snapshot of that field.
 */
namespace BrivaTia.v200.Concretes
{
    using System.ComponentModel;

    public class DataFormat : INotifyPropertyChanged
    {
        private string rawNorm_Field;

        private string cumuDiff_Field;

        private string normalizeUnits_Field;

        public string rawNorm
        {
            get
            {
                return this.rawNorm_Field;
            }
            set
            {
                // string.Equals here is ordinal and null-safe. Null to null is no change, but null
                // to "" is a change and notifies with before null and after "". Values that differ
                // only in case also count as different.
                if ((string.Equals(this.rawNorm_Field, value) == false))
                {
                    // The old value must be read before the field is written, because the later
                    // read through the getter already returns the new text.
                    object rawNormRef = this.rawNorm;
                    this.rawNorm_Field = value;
                    object rawNormRef1 = this.rawNorm;
                    this.OnPropertyChanged("rawNorm", rawNormRef, rawNormRef1);
                }
            }
        }

        public string cumuDiff
        {
            get
            {
                return this.cumuDiff_Field;
            }
            set
            {
                if ((string.Equals(this.cumuDiff_Field, value) == false))
                {
                    object cumuDiffRef = this.cumuDiff;
                    this.cumuDiff_Field = value;
                    object cumuDiffRef1 = this.cumuDiff;
                    this.OnPropertyChanged("cumuDiff", cumuDiffRef, cumuDiffRef1);
                }
            }
        }

        public string normalizeUnits
        {
            get
            {
                return this.normalizeUnits_Field;
            }
            set
            {
                if ((string.Equals(this.normalizeUnits_Field, value) == false))
                {
                    object normalizeUnitsRef = this.normalizeUnits;
                    this.normalizeUnits_Field = value;
                    object normalizeUnitsRef1 = this.normalizeUnits;
                    this.OnPropertyChanged("normalizeUnits", normalizeUnitsRef, normalizeUnitsRef1);
                }
            }
        }

        /// <summary>
        /// Marked NonSerialized so that serializers honouring the attribute skip the subscriber
        /// list and the objects it references.
        /// </summary>
        [System.NonSerializedAttribute()]
        private PropertyChangedEventHandler propertyChangedField;

        public event PropertyChangedEventHandler PropertyChanged
        {
            add
            {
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
            // Mirrors add but uses Delegate.Remove. Removing a handler that was never added puts
            // the same list back. Removing the last handler leaves the field null, which
            // RaisePropertyChanged treats as no subscribers.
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
            PropertyChangedEventHandler propertyChanged = this.propertyChangedField;
            // A null snapshot means nobody subscribed, so the raise is skipped silently.
            if ((propertyChanged != null))
            {
                propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// The name and the before and after values go to Intercept unchanged. The lambda captures
        /// only the name, so the event arguments never carry the old or new value.
        /// </summary>
        protected void OnPropertyChanged(string propertyName, object before, object after)
        {
            PropertyChangedNotificationInterceptor.Intercept(this, () =>
            {
                RaisePropertyChanged(propertyName);
            }, propertyName, before, after);
        }
    }
}
