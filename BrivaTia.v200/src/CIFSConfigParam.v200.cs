/*
 * Holds settings for a file-share connection: url, path, domain, four tier strings and an autoAuth
 * flag. Every setter notifies only when the value really changes, comparing strings ordinally and
 * the flag with !=. A change sends the property name plus old and new values to OnPropertyChanged.
 * That method passes PropertyChangedNotificationInterceptor.Intercept a delegate that raises
 * PropertyChanged, so whether and when subscribers hear of the change is up to the interceptor.
 * Subscribers are kept in a single delegate field that the event accessors replace atomically,
 * retrying when another thread changed it first.
 */
namespace BrivaTia.v200.Concretes
{
    using System;
    using System.ComponentModel;
    using System.Threading;

    public class CIFSConfigParam : INotifyPropertyChanged
    {
        /// <summary>
        /// NonSerialized keeps event subscribers out of any serializer that honours the attribute,
        /// so only the settings values are persisted.
        /// </summary>
        [NonSerialized]
        private PropertyChangedEventHandler propertyChangedHandler;
        private string urlValue;
        private string pathValue;
        private string domainValue;
        private string tier1Value;
        private string tier2Value;
        private string tier3Value;
        private string tier4Value;
        private bool autoAuthValue;

        public string url
        {
            get
            {
                return this.urlValue;
            }
            set
            {
                // The comparison is ordinal and null-aware: assigning null over null does nothing,
                // while null over "" or a case-only difference notifies.
                if (!string.Equals(this.urlValue, value, StringComparison.Ordinal))
                {
                    object before = this.url;
                    this.urlValue = value;
                    object after = this.url;
                    this.OnPropertyChanged("url", before, after);
                }
            }
        }

        public string path
        {
            get
            {
                return this.pathValue;
            }
            set
            {
                if (!string.Equals(this.pathValue, value, StringComparison.Ordinal))
                {
                    // before is read through the getter ahead of the store and after once it is
                    // done, so the interceptor gets both the old and the new path.
                    object before = this.path;
                    this.pathValue = value;
                    object after = this.path;
                    this.OnPropertyChanged("path", before, after);
                }
            }
        }

        public string domain
        {
            get
            {
                return this.domainValue;
            }
            set
            {
                if (!string.Equals(this.domainValue, value, StringComparison.Ordinal))
                {
                    object before = this.domain;
                    this.domainValue = value;
                    object after = this.domain;
                    this.OnPropertyChanged("domain", before, after);
                }
            }
        }

        public string tier1
        {
            get
            {
                return this.tier1Value;
            }
            set
            {
                // The tier setters all follow one pattern, each with its own backing field and its
                // own name string. A mistyped name string would report the change under the wrong
                // property.
                if (!string.Equals(this.tier1Value, value, StringComparison.Ordinal))
                {
                    object before = this.tier1;
                    this.tier1Value = value;
                    object after = this.tier1;
                    this.OnPropertyChanged("tier1", before, after);
                }
            }
        }

        public string tier2
        {
            get
            {
                return this.tier2Value;
            }
            set
            {
                if (!string.Equals(this.tier2Value, value, StringComparison.Ordinal))
                {
                    object before = this.tier2;
                    this.tier2Value = value;
                    object after = this.tier2;
                    this.OnPropertyChanged("tier2", before, after);
                }
            }
        }

        public string tier3
        {
            get
            {
                return this.tier3Value;
            }
            set
            {
                if (!string.Equals(this.tier3Value, value, StringComparison.Ordinal))
                {
                    object before = this.tier3;
                    this.tier3Value = value;
                    object after = this.tier3;
                    this.OnPropertyChanged("tier3", before, after);
                }
            }
        }

        /// <summary>
        /// tier4 alone carries NullValueHandling.Ignore. A null tier4 is dropped from JSON output,
        /// while null tier1 to tier3 are written under the serializer's default handling. A null
        /// for tier4 in input JSON leaves the current value untouched.
        /// </summary>
        [Newtonsoft.Json.JsonProperty(NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public string tier4
        {
            get
            {
                return this.tier4Value;
            }
            set
            {
                if (!string.Equals(this.tier4Value, value, StringComparison.Ordinal))
                {
                    object before = this.tier4;
                    this.tier4Value = value;
                    object after = this.tier4;
                    this.OnPropertyChanged("tier4", before, after);
                }
            }
        }

        public bool autoAuth
        {
            get
            {
                return this.autoAuthValue;
            }
            set
            {
                // Booleans are compared directly; assigning the current value raises nothing.
                if (this.autoAuthValue != value)
                {
                    object before = this.autoAuth;
                    this.autoAuthValue = value;
                    object after = this.autoAuth;
                    this.OnPropertyChanged("autoAuth", before, after);
                }
            }
        }

        public event PropertyChangedEventHandler PropertyChanged
        {
            add
            {
                // Delegates are immutable, so adding builds a new combined list and swaps it in
                // only if nobody replaced the field since it was read.
                PropertyChangedEventHandler propertyChanged = this.propertyChangedHandler;
                while (true)
                {
                    PropertyChangedEventHandler comparand = propertyChanged;
                    PropertyChangedEventHandler handler3 = (PropertyChangedEventHandler) Delegate.Combine(comparand, value);
                    propertyChanged = Interlocked.CompareExchange<PropertyChangedEventHandler>(ref this.propertyChangedHandler, handler3, comparand);
                    // A mismatch means another add or remove won the race. The loop goes round
                    // again with the value CompareExchange returned, so neither change is lost.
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
                    // Remove uses the same swap loop. Delegate.Remove drops the last matching
                    // occurrence and yields null when no handlers remain.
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
            // The delegate defers raising the event to the interceptor. The before and after
            // values reach only the interceptor, never PropertyChangedEventArgs.
            Action invoker = new Action(() => this.RaisePropertyChanged(propertyName));
            PropertyChangedNotificationInterceptor.Intercept(this, invoker, propertyName, before, after);
        }

        protected void RaisePropertyChanged(string propertyName)
        {
            // The field is read once into a local so a remove running on another thread cannot
            // null it between the check and the invocation.
            PropertyChangedEventHandler propertyChanged = this.propertyChangedHandler;
            if (propertyChanged != null)
            {
                propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
