/*
 * Groups three nested settings objects, one each for directory, file-share and third-party
 * settings, behind properties that notify on replacement. A setter notifies only when the assigned
 * object differs by object.Equals, then sends the name with old and new objects to
 * PropertyChangedNotificationInterceptor.Intercept. The event is raised only if Intercept runs the
 * supplied delegate. Changes inside a nested object raise nothing here, because this class never
 * subscribes to the children's PropertyChanged.
 */
namespace BrivaTia.v200.Concretes
{
    using System;
    using System.ComponentModel;
    using System.Threading;

    public class ProtocolParam : INotifyPropertyChanged
    {
        /// <summary>
        /// NonSerialized keeps event subscribers out of serializers that honour the attribute.
        /// </summary>
        [NonSerialized]
        private PropertyChangedEventHandler propertyChangedHandler;
        private ADConfigParam adConfigValue;
        private CIFSConfigParam cifsConfigValue;
        private ThirdPartyParam thirdPartyConfigValue;

        public ADConfigParam adConfig
        {
            get
            {
                return this.adConfigValue;
            }
            set
            {
                // ADConfigParam defines no Equals of its own, so this compares references. A
                // different instance with identical contents still notifies, and editing the
                // current instance's fields does not.
                if (!object.Equals(this.adConfigValue, value))
                {
                    object before = this.adConfig;
                    this.adConfigValue = value;
                    object after = this.adConfig;
                    this.OnPropertyChanged("adConfig", before, after);
                }
            }
        }

        public CIFSConfigParam cifsConfig
        {
            get
            {
                return this.cifsConfigValue;
            }
            set
            {
                // Reference comparison here as well; assigning null over null does nothing, and
                // null over an instance notifies.
                if (!object.Equals(this.cifsConfigValue, value))
                {
                    object before = this.cifsConfig;
                    this.cifsConfigValue = value;
                    object after = this.cifsConfig;
                    this.OnPropertyChanged("cifsConfig", before, after);
                }
            }
        }

        public ThirdPartyParam thirdPartyConfig
        {
            get
            {
                return this.thirdPartyConfigValue;
            }
            set
            {
                if (!object.Equals(this.thirdPartyConfigValue, value))
                {
                    // ThirdPartyParam has no Equals override, so assigning a fresh copy with the
                    // same enable and port still counts as a change.
                    object before = this.thirdPartyConfig;
                    this.thirdPartyConfigValue = value;
                    object after = this.thirdPartyConfig;
                    this.OnPropertyChanged("thirdPartyConfig", before, after);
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
                    // Lock-free add: combine with the snapshot and install only if the field has
                    // not changed since it was read.
                    PropertyChangedEventHandler handler3 = (PropertyChangedEventHandler) Delegate.Combine(comparand, value);
                    propertyChanged = Interlocked.CompareExchange<PropertyChangedEventHandler>(ref this.propertyChangedHandler, handler3, comparand);
                    // A mismatch means another thread updated the list first; the loop retries
                    // from the returned newer value.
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
                    // Remove follows the same loop and yields null once no handlers are left.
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
            // before and after are the old and new nested objects themselves, handed to the
            // interceptor alongside the raising delegate.
            Action invoker = new Action(() => this.RaisePropertyChanged(propertyName));
            PropertyChangedNotificationInterceptor.Intercept(this, invoker, propertyName, before, after);
        }

        protected void RaisePropertyChanged(string propertyName)
        {
            // The local copy stops a concurrent remove from nulling the field between the check
            // and the call.
            PropertyChangedEventHandler propertyChanged = this.propertyChangedHandler;
            if (propertyChanged != null)
            {
                propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
