/*
 * Holds nine change-notifying properties: enable and dhcp flags, and securityType, ssid, password,
 * macAddress, ip, subnet and gateway strings. Each setter returns early on an equal value.
 * Otherwise it captures the old value, writes the field, captures the new value and calls
 * OnPropertyChanged with the property name. OnPropertyChanged wraps RaisePropertyChanged in a
 * lambda and passes it with the name and both values to
 * PropertyChangedNotificationInterceptor.Intercept. Handlers sit in one delegate field maintained
 * by lock-free compare-and-swap loops, and RaisePropertyChanged invokes a local snapshot of it.
 * Values are stored as given, with no check that securityType, ssid or password agree.
 */
namespace BrivaTia.v200.Concretes
{
    using System.ComponentModel;

    public class WifiParam : INotifyPropertyChanged
    {
        private bool enable_Field;

        private string securityType_Field;

        private string ssid_Field;

        private string password_Field;

        private string macAddress_Field;

        private string ip_Field;

        private string subnet_Field;

        private string gateway_Field;

        private bool dhcp_Field;

        public bool enable
        {
            get
            {
                return this.enable_Field;
            }
            set
            {
                // A no-op write is filtered out here. For a real change, for example false to
                // true, the boxed old and new values are both passed on.
                if ((this.enable_Field.Equals(value) == false))
                {
                    object enableRef = this.enable;
                    this.enable_Field = value;
                    object enableRef1 = this.enable;
                    this.OnPropertyChanged("enable", enableRef, enableRef1);
                }
            }
        }

        public string securityType
        {
            get
            {
                return this.securityType_Field;
            }
            set
            {
                // The comparison is ordinal and null-safe. Text differing only in case is treated
                // as a new value and raises a notification.
                if ((string.Equals(this.securityType_Field, value) == false))
                {
                    object securityTypeRef = this.securityType;
                    this.securityType_Field = value;
                    object securityTypeRef1 = this.securityType;
                    this.OnPropertyChanged("securityType", securityTypeRef, securityTypeRef1);
                }
            }
        }

        public string ssid
        {
            get
            {
                return this.ssid_Field;
            }
            set
            {
                // ssid is compared and notified independently of securityType and password, so
                // changing several fields raises one notification per field.
                if ((string.Equals(this.ssid_Field, value) == false))
                {
                    object ssidRef = this.ssid;
                    this.ssid_Field = value;
                    object ssidRef1 = this.ssid;
                    this.OnPropertyChanged("ssid", ssidRef, ssidRef1);
                }
            }
        }

        public string password
        {
            get
            {
                return this.password_Field;
            }
            set
            {
                // Like every string here, the old and new password text reach Intercept as the
                // before and after arguments.
                if ((string.Equals(this.password_Field, value) == false))
                {
                    object passwordRef = this.password;
                    this.password_Field = value;
                    object passwordRef1 = this.password;
                    this.OnPropertyChanged("password", passwordRef, passwordRef1);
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
                if ((string.Equals(this.macAddress_Field, value) == false))
                {
                    object macAddressRef = this.macAddress;
                    this.macAddress_Field = value;
                    object macAddressRef1 = this.macAddress;
                    this.OnPropertyChanged("macAddress", macAddressRef, macAddressRef1);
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
                // ip, subnet and gateway notify separately. A caller setting all three sees three
                // events in the order of the assignments.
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

        public bool dhcp
        {
            get
            {
                return this.dhcp_Field;
            }
            set
            {
                // Changing dhcp does not reset the address fields, and setting them does not
                // change dhcp.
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
        /// NonSerialized, so serializers honouring the attribute leave the handler list and its
        /// targets out.
        /// </summary>
        [System.NonSerializedAttribute()]
        private PropertyChangedEventHandler propertyChangedField;

        public event PropertyChangedEventHandler PropertyChanged
        {
            add
            {
                // The add accessor snapshots the field, combines the new handler and commits with
                // CompareExchange. A mismatch means another thread got there first, so it loops on
                // that thread's list. Adding the same handler twice appends it twice.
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
                // Removal follows the same loop with Delegate.Remove. A handler that was never
                // subscribed leaves the list as it was.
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
            // The snapshot avoids racing a concurrent unsubscribe between the null test and the
            // call.
            PropertyChangedEventHandler propertyChanged = this.propertyChangedField;
            if ((propertyChanged != null))
            {
                propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        protected void OnPropertyChanged(string propertyName, object before, object after)
        {
            // The event raise is deferred into the lambda, so Intercept controls whether and when
            // subscribers see the change.
            PropertyChangedNotificationInterceptor.Intercept(this, () =>
            {
                RaisePropertyChanged(propertyName);
            }, propertyName, before, after);
        }
    }
}
