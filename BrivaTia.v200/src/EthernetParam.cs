/*
 * Models a wired network configuration as six change-notifying properties: enable and dhcp flags
 * plus ip, subnet, gateway and macAddress strings. Every setter follows the same path: compare
 * with the stored value, capture the old value, store, capture the new value, then call
 * OnPropertyChanged with the property name. Bools compare with bool.Equals and strings with
 * ordinal, null-safe string.Equals. OnPropertyChanged hands a raising lambda and the before/after
 * pair to PropertyChangedNotificationInterceptor.Intercept. RaisePropertyChanged fires
 * PropertyChanged from a snapshot of the handler field. Values are stored exactly as given, with
 * no format check and no link between dhcp and the static address fields.
 */
namespace BrivaTia.v200.Concretes
{
    using System.ComponentModel;

    public class EthernetParam : INotifyPropertyChanged
    {
        private bool enable_Field;

        private string ip_Field;

        private string subnet_Field;

        private string gateway_Field;

        private string macAddress_Field;

        private bool dhcp_Field;

        public bool enable
        {
            get
            {
                return this.enable_Field;
            }
            set
            {
                // Only a real flip notifies. enableRef and enableRef1 are boxed copies, so
                // Intercept receives, for example, false and then true as objects.
                if ((this.enable_Field.Equals(value) == false))
                {
                    object enableRef = this.enable;
                    this.enable_Field = value;
                    object enableRef1 = this.enable;
                    this.OnPropertyChanged("enable", enableRef, enableRef1);
                }
            }
        }

        public string ip
        {
            get
            {
                return this.ip_Field;
            }
            set
            {
                // The comparison is ordinal. Setting the same text twice notifies once, but a
                // value differing only by case or a trailing space counts as a change and notifies
                // again.
                if ((string.Equals(this.ip_Field, value) == false))
                {
                    object ipRef = this.ip;
                    this.ip_Field = value;
                    object ipRef1 = this.ip;
                    this.OnPropertyChanged("ip", ipRef, ipRef1);
                }
            }
        }

        public string subnet
        {
            get
            {
                return this.subnet_Field;
            }
            set
            {
                if ((string.Equals(this.subnet_Field, value) == false))
                {
                    object subnetRef = this.subnet;
                    this.subnet_Field = value;
                    object subnetRef1 = this.subnet;
                    this.OnPropertyChanged("subnet", subnetRef, subnetRef1);
                }
            }
        }

        public string gateway
        {
            get
            {
                return this.gateway_Field;
            }
            set
            {
                if ((string.Equals(this.gateway_Field, value) == false))
                {
                    object gatewayRef = this.gateway;
                    this.gateway_Field = value;
                    object gatewayRef1 = this.gateway;
                    this.OnPropertyChanged("gateway", gatewayRef, gatewayRef1);
                }
            }
        }

        public string macAddress
        {
            get
            {
                return this.macAddress_Field;
            }
            set
            {
                // macAddress is an ordinary settable string here, tracked and notified like the
                // address fields.
                if ((string.Equals(this.macAddress_Field, value) == false))
                {
                    object macAddressRef = this.macAddress;
                    this.macAddress_Field = value;
                    object macAddressRef1 = this.macAddress;
                    this.OnPropertyChanged("macAddress", macAddressRef, macAddressRef1);
                }
            }
        }

        public bool dhcp
        {
            get
            {
                return this.dhcp_Field;
            }
            set
            {
                // dhcp notifies on its own. Toggling it leaves ip, subnet and gateway untouched,
                // and setting those does not change dhcp.
                if ((this.dhcp_Field.Equals(value) == false))
                {
                    object dhcpRef = this.dhcp;
                    this.dhcp_Field = value;
                    object dhcpRef1 = this.dhcp;
                    this.OnPropertyChanged("dhcp", dhcpRef, dhcpRef1);
                }
            }
        }

        /// <summary>
        /// Holds the combined delegate list. NonSerialized keeps subscribers out of serialization
        /// by formatters that honour it.
        /// </summary>
        [System.NonSerializedAttribute()]
        private PropertyChangedEventHandler propertyChangedField;

        public event PropertyChangedEventHandler PropertyChanged
        {
            add
            {
                // CompareExchange returns whatever the field held. When that equals the snapshot,
                // the swap happened and the loop ends; otherwise the loop repeats against the
                // newer list. Subscribing the same handler twice appends it twice, so it then runs
                // twice per change.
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
                    // Delegate.Remove drops the last matching occurrence only, so a handler added
                    // twice needs two removals.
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
            // The field is copied once so that the null check and the invocation see the same
            // list, even if handlers change concurrently.
            PropertyChangedEventHandler propertyChanged = this.propertyChangedField;
            if ((propertyChanged != null))
            {
                propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        protected void OnPropertyChanged(string propertyName, object before, object after)
        {
            // The closure keeps propertyName for the deferred raise, and the before and after
            // values go only to Intercept.
            PropertyChangedNotificationInterceptor.Intercept(this, () =>
            {
                RaisePropertyChanged(propertyName);
            }, propertyName, before, after);
        }
    }
}
