/*
 * Holds directory-connection settings: url, port, baseDN, a secure flag and optional credentials.
 * Each setter compares the incoming value with the stored one and returns quietly when they match.
 * On a real change it stores the value and passes the property name, old value and new value to
 * OnPropertyChanged. OnPropertyChanged wraps RaisePropertyChanged in a delegate for
 * PropertyChangedNotificationInterceptor.Intercept, so PropertyChanged fires only if that
 * interceptor runs the delegate. Subscribers live in one delegate field, which the event accessors
 * update with a compare-and-swap loop.
 */
namespace BrivaTia.v200.Concretes
{
    using Newtonsoft.Json;
    using System;
    using System.ComponentModel;
    using System.Threading;

    public class ADConfigParam : INotifyPropertyChanged
    {
        /// <summary>
        /// Marked NonSerialized so serializers that honour the attribute leave the subscriber list
        /// out of the stored settings.
        /// </summary>
        [NonSerialized]
        private PropertyChangedEventHandler propertyChangedHandler;
        private string urlValue;
        private int portValue;
        private string baseDNValue;
        private bool secureValue;
        private string usernameValue;
        private string passwordValue;

        public string url
        {
            get
            {
                return this.urlValue;
            }
            set
            {
                // The comparison is ordinal, so "Host" versus "host" and null versus "" each count
                // as a change and notify.
                if (!string.Equals(this.urlValue, value, StringComparison.Ordinal))
                {
                    object before = this.url;
                    this.urlValue = value;
                    object after = this.url;
                    this.OnPropertyChanged("url", before, after);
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
                if (this.portValue != value)
                {
                    // The old value is read through the getter before the write and the new one
                    // after it; setting port from 10 to 20 passes boxed 10 and 20 to the
                    // interceptor.
                    object before = this.port;
                    this.portValue = value;
                    object after = this.port;
                    this.OnPropertyChanged("port", before, after);
                }
            }
        }

        public string baseDN
        {
            get
            {
                return this.baseDNValue;
            }
            set
            {
                if (!string.Equals(this.baseDNValue, value, StringComparison.Ordinal))
                {
                    object before = this.baseDN;
                    this.baseDNValue = value;
                    object after = this.baseDN;
                    this.OnPropertyChanged("baseDN", before, after);
                }
            }
        }

        public bool secure
        {
            get
            {
                return this.secureValue;
            }
            set
            {
                if (this.secureValue != value)
                {
                    object before = this.secure;
                    this.secureValue = value;
                    object after = this.secure;
                    this.OnPropertyChanged("secure", before, after);
                }
            }
        }

        /// <summary>
        /// With NullValueHandling.Ignore, a null username is left out of JSON output, and a null in
        /// incoming JSON is skipped without calling the setter.
        /// </summary>
        [JsonProperty("username", NullValueHandling=NullValueHandling.Ignore)]
        public string username
        {
            get
            {
                return this.usernameValue;
            }
            set
            {
                if (!string.Equals(this.usernameValue, value, StringComparison.Ordinal))
                {
                    object before = this.username;
                    this.usernameValue = value;
                    object after = this.username;
                    this.OnPropertyChanged("username", before, after);
                }
            }
        }

        /// <summary>
        /// Null handling matches username: a null password is omitted on output and ignored on
        /// input.
        /// </summary>
        [JsonProperty("password", NullValueHandling=NullValueHandling.Ignore)]
        public string password
        {
            get
            {
                return this.passwordValue;
            }
            set
            {
                if (!string.Equals(this.passwordValue, value, StringComparison.Ordinal))
                {
                    object before = this.password;
                    this.passwordValue = value;
                    object after = this.password;
                    this.OnPropertyChanged("password", before, after);
                }
            }
        }

        public event PropertyChangedEventHandler PropertyChanged
        {
            add
            {
                // Lock-free add: read the current list, build a new combined delegate, and install
                // it only if the field still holds the list that was read.
                PropertyChangedEventHandler propertyChanged = this.propertyChangedHandler;
                while (true)
                {
                    PropertyChangedEventHandler comparand = propertyChanged;
                    PropertyChangedEventHandler handler3 = (PropertyChangedEventHandler) Delegate.Combine(comparand, value);
                    propertyChanged = Interlocked.CompareExchange<PropertyChangedEventHandler>(ref this.propertyChangedHandler, handler3, comparand);
                    // CompareExchange returns what the field held. If that is not comparand,
                    // another thread changed the list in between, so the loop retries from that
                    // newer list instead of overwriting it.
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
                    // Removing the last handler leaves null, and removing a handler that was never
                    // added leaves the list unchanged while the swap still succeeds.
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
            // The lambda captures propertyName so the interceptor can raise the event later or not
            // at all; subscribers receive only the name, never the before and after values.
            Action invoker = new Action(() => this.RaisePropertyChanged(propertyName));
            PropertyChangedNotificationInterceptor.Intercept(this, invoker, propertyName, before, after);
        }

        protected void RaisePropertyChanged(string propertyName)
        {
            // The local copy means a concurrent remove that clears the field between the null
            // check and the call cannot cause a null invocation.
            PropertyChangedEventHandler propertyChanged = this.propertyChangedHandler;
            if (propertyChanged != null)
            {
                propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
