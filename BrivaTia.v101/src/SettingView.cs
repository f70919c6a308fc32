/*
 * Wraps a single setting string in a change-notifying object. The setter ignores ordinally equal
 * values and otherwise stores the string and raises PropertyChanged. Handlers are kept by a
 * compare-and-swap add/remove pair. ViewParam holds an instance as settingView.
 */
namespace BrivaTia.v101.Concretes
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.ComponentModel;
    using System.Threading;

    public class SettingView: INotifyPropertyChanged
    {
        private string _setting;

        public string setting
        {
            get {
                return this._setting;
            }
            set {
                // Case matters here, so "A" to "a" counts as a change. Null to "" also notifies,
                // while null to null does not.
                if (string.Equals(this._setting, value, StringComparison.Ordinal)) {
                    return;
                }
                this._setting = value;
                this.OnPropertyChanged(PropertyChangeArgs.setting);
            }
        }


        [field: NonSerialized]
        private PropertyChangedEventHandler _propertyChanged;

        /// <summary>
        /// Concurrent subscribing or unsubscribing is resolved by retrying CompareExchange until
        /// the list each thread built from is still the current one.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged
        {
            add {
                PropertyChangedEventHandler handler = this._propertyChanged;
                PropertyChangedEventHandler handler2;
                do {
                    handler2 = handler;
                    PropertyChangedEventHandler value2 = (PropertyChangedEventHandler)Delegate.Combine(handler2, value);
                    handler = Interlocked.CompareExchange<PropertyChangedEventHandler>(ref this._propertyChanged, value2, handler2);
                }
                while (handler != handler2);
            }
            remove {
                PropertyChangedEventHandler handler = this._propertyChanged;
                PropertyChangedEventHandler handler2;
                do {
                    handler2 = handler;
                    PropertyChangedEventHandler value2 = (PropertyChangedEventHandler)Delegate.Remove(handler2, value);
                    handler = Interlocked.CompareExchange<PropertyChangedEventHandler>(ref this._propertyChanged, value2, handler2);
                }
                while (handler != handler2);
            }
        }

        /// <summary>
        /// Without subscribers the field is null and the call does nothing.
        /// </summary>
        protected void OnPropertyChanged(PropertyChangedEventArgs eventArgs)
        {
            PropertyChangedEventHandler handler = this._propertyChanged;
            if (handler != null) {
                handler(this, eventArgs);
            }
        }
    }
}
