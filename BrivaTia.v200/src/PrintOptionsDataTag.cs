/*
 * Pairs an enable flag with a name string, both exposed through INotifyPropertyChanged. Each
 * setter skips equal values, captures the old value, stores the new one and reads it back. It then
 * passes the property name with both values to OnPropertyChanged. OnPropertyChanged defers the
 * actual event raise to PropertyChangedNotificationInterceptor.Intercept. Subscriptions change the
 * shared delegate field through compare-and-swap loops, so concurrent add and remove calls do not
 * lose each other's updates.
 */
namespace BrivaTia.v200.Concretes
{
    using System.ComponentModel;

    public class PrintOptionsDataTag : INotifyPropertyChanged
    {
        private bool enable_Field;

        private string name_Field;

        public bool enable
        {
            get
            {
                return this.enable_Field;
            }
            set
            {
                // bool.Equals makes repeated writes of the same flag silent. A switch from true to
                // false reports before true and after false.
                if ((this.enable_Field.Equals(value) == false))
                {
                    object enableRef = this.enable;
                    this.enable_Field = value;
                    object enableRef1 = this.enable;
                    this.OnPropertyChanged("enable", enableRef, enableRef1);
                }
            }
        }

        public string name
        {
            get
            {
                return this.name_Field;
            }
            set
            {
                // Null-safe ordinal comparison: null to "" notifies, while null to null and
                // identical text do not.
                if ((string.Equals(this.name_Field, value) == false))
                {
                    object nameRef = this.name;
                    this.name_Field = value;
                    object nameRef1 = this.name;
                    this.OnPropertyChanged("name", nameRef, nameRef1);
                }
            }
        }

        /// <summary>
        /// Handler list shared by the add and remove accessors and by RaisePropertyChanged. It is
        /// null while nobody is subscribed.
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
            // Same retry scheme as add: compute the list without the handler from a snapshot, and
            // commit only if no other thread replaced the field meanwhile.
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
            // Reading into a local first prevents a null call if the last handler is removed
            // between the check and the invoke.
            if ((propertyChanged != null))
            {
                propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        protected void OnPropertyChanged(string propertyName, object before, object after)
        {
            // PropertyChanged fires only through the lambda given to Intercept, not directly from
            // the setters.
            PropertyChangedNotificationInterceptor.Intercept(this, () =>
            {
                RaisePropertyChanged(propertyName);
            }, propertyName, before, after);
        }
    }
}
