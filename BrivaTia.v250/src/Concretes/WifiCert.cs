/*
 * Holds one record made of four text fields and two nullable flags, and reports each change
 * through INotifyPropertyChanged. Setters skip values equal to the stored one, then pass the
 * property name and the old and new values to PropertyChangedNotificationInterceptor.Intercept,
 * together with a delegate that raises PropertyChanged. Subscribers are kept in a single field
 * that is updated by compare-and-swap loops.
 */
namespace BrivaTia.v250.Concretes
{
    using System;
    using System.ComponentModel;
    using System.Threading;
    using BrivaTia.v200;
    
    /// <summary>
    /// Serializable like InstrumentSettings; the handler field is marked NonSerialized, so
    /// subscribers are not written out with the data.
    /// </summary>
    [Serializable()]
    public class WifiCert : INotifyPropertyChanged
    {
        private string nameField;
        
        private string bodyField;
        
        private string identityField;
        
        private string idField;
        
        /// <summary>
        /// Nullable&lt;bool&gt; gives three states, true, false and null, and null stays distinct
        /// from false both in storage and in change detection.
        /// </summary>
        private Nullable<bool> caCertificateField;
        
        private Nullable<bool> inUseField;
        
        /// <summary>
        /// Not serialized; after deserialization the object starts with no subscribers.
        /// </summary>
        [field: NonSerialized()]
        private  PropertyChangedEventHandler PropertyChangedEvent;
        
        public string name
        {
            get
            {
                return this.nameField;
            }
            set
            {
                // Ordinal comparison means "Cert" to "cert" is a change, null to null is not, and
                // null to "" is.
                if (string.Equals(this.nameField, value, StringComparison.Ordinal))
                {
                    return;
                }
                
                object before = this.name;
                this.nameField = value;
                object after = this.name;
                this.OnPropertyChanged(nameof(this.name), before, after);
            }
        }
        
        public string body
        {
            get
            {
                return this.bodyField;
            }
            set
            {
                if (string.Equals(this.bodyField, value, StringComparison.Ordinal))
                {
                    return;
                }
                
                object before = this.body;
                this.bodyField = value;
                object after = this.body;
                this.OnPropertyChanged(nameof(this.body), before, after);
            }
        }
        
        public string identity
        {
            get
            {
                return this.identityField;
            }
            set
            {
                if (string.Equals(this.identityField, value, StringComparison.Ordinal))
                {
                    return;
                }
                
                object before = this.identity;
                this.identityField = value;
                object after = this.identity;
                this.OnPropertyChanged(nameof(this.identity), before, after);
            }
        }
        
        public string id
        {
            get
            {
                return this.idField;
            }
            set
            {
                if (string.Equals(this.idField, value, StringComparison.Ordinal))
                {
                    return;
                }
                
                object before = this.id;
                this.idField = value;
                object after = this.id;
                this.OnPropertyChanged(nameof(this.id), before, after);
            }
        }
        
        public Nullable<bool> caCertificate
        {
            get
            {
                return this.caCertificateField;
            }
            set
            {
                // Nullable.Equals is true when both are null or both hold the same bool, so null
                // to false notifies and true to true does not.
                if (Nullable.Equals(this.caCertificateField, value))
                {
                    return;
                }
                
                object before = this.caCertificate;
                this.caCertificateField = value;
                object after = this.caCertificate;
                this.OnPropertyChanged(nameof(this.caCertificate), before, after);
            }
        }
        
        public Nullable<bool> inUse
        {
            get
            {
                return this.inUseField;
            }
            set
            {
                if (Nullable.Equals(this.inUseField, value))
                {
                    return;
                }
                
                object before = this.inUse;
                this.inUseField = value;
                object after = this.inUse;
                this.OnPropertyChanged(nameof(this.inUse), before, after);
            }
        }
        
        /// <summary>
        /// Returns the name field as it is, so an instance with no name gives null rather than an
        /// empty string.
        /// </summary>
        public override String ToString()
        {
            return this.name;
        }
        
        /// <summary>
        /// Same lock-free subscription as InstrumentSettings: each accessor rebuilds the list from
        /// a snapshot and retries until CompareExchange confirms the field still held that
        /// snapshot.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged
        {
            add
            {
                PropertyChangedEventHandler propertyChangedEventHandler;
                PropertyChangedEventHandler propertyChangedEvent = this.PropertyChangedEvent;
                do
                {
                    propertyChangedEventHandler = propertyChangedEvent;
                    PropertyChangedEventHandler propertyChangedEventHandler1 = (PropertyChangedEventHandler)Delegate.Combine(propertyChangedEventHandler, value);
                    propertyChangedEvent = Interlocked.CompareExchange<PropertyChangedEventHandler>(ref this.PropertyChangedEvent, propertyChangedEventHandler1, propertyChangedEventHandler);
                }
                while ((object)propertyChangedEvent != (object)propertyChangedEventHandler);
            }
            remove
            {
                PropertyChangedEventHandler propertyChangedEventHandler;
                PropertyChangedEventHandler propertyChangedEvent = this.PropertyChangedEvent;
                do
                {
                    propertyChangedEventHandler = propertyChangedEvent;
                    // Removing a handler that is not subscribed returns the same list, so the swap
                    // succeeds with no change.
                    PropertyChangedEventHandler propertyChangedEventHandler1 = (PropertyChangedEventHandler)Delegate.Remove(propertyChangedEventHandler, value);
                    propertyChangedEvent = Interlocked.CompareExchange<PropertyChangedEventHandler>(ref this.PropertyChangedEvent, propertyChangedEventHandler1, propertyChangedEventHandler);
                }
                while ((object)propertyChangedEvent != (object)propertyChangedEventHandler);
            }
        }
        protected void RaisePropertyChanged(String propertyName)
        {
            // The local copy guards against the field turning null between the check and the call
            // when another thread unsubscribes.
            PropertyChangedEventHandler handler = this.PropertyChangedEvent;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName)); 
            }
        }
        /// <summary>
        /// Wraps the raise in a delegate; PropertyChanged fires only when Intercept invokes it, and
        /// Intercept also receives the sender, the name and the boxed before and after values.
        /// </summary>
        protected void OnPropertyChanged(string propertyName, object before, object after)
        {
            Action action = () => RaisePropertyChanged(propertyName);
            PropertyChangedNotificationInterceptor.Intercept(this, action, propertyName, before, after);
        }
    }
}
