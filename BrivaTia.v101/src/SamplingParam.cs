/*
 * Holds four boolean sampling options, each reported through PropertyChanged only when its value
 * actually flips. Handlers are stored and invoked through the same compare-and-swap accessors and
 * null-safe raise used across these settings classes. InstrumentSettings exposes an instance as
 * samplingParam but reports only its replacement, so flag changes reach only subscribers of this
 * instance.
 */
namespace BrivaTia.v101.Concretes
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.ComponentModel;
    using System.Threading;

    public class SamplingParam: INotifyPropertyChanged
    {
        private bool _pumpStartup;

        public bool pumpStartup
        {
            get {
                return this._pumpStartup;
            }
            set {
                // Assigning true to a field that is already true returns early, so repeated writes
                // of the same flag raise nothing. Only a change from false to true, or true to
                // false, stores and notifies.
                if (this._pumpStartup == value) {
                    return;
                }
                this._pumpStartup = value;
                this.OnPropertyChanged(PropertyChangeArgs.pumpStartup);
            }
        }

        private bool _stopDisable;

        public bool stopDisable
        {
            get {
                return this._stopDisable;
            }
            set {
                if (this._stopDisable == value) {
                    return;
                }
                this._stopDisable = value;
                this.OnPropertyChanged(PropertyChangeArgs.stopDisable);
            }
        }

        private bool _recordPartial;

        public bool recordPartial
        {
            get {
                return this._recordPartial;
            }
            set {
                if (this._recordPartial == value) {
                    return;
                }
                this._recordPartial = value;
                this.OnPropertyChanged(PropertyChangeArgs.recordPartial);
            }
        }

        /// <summary>
        /// The setters impose no link between this flag and recordPartial, so any combination of
        /// the four flags can be stored.
        /// </summary>
        private bool _includePartialInRecipe;

        public bool includePartialInRecipe
        {
            get {
                return this._includePartialInRecipe;
            }
            set {
                if (this._includePartialInRecipe == value) {
                    return;
                }
                this._includePartialInRecipe = value;
                this.OnPropertyChanged(PropertyChangeArgs.includePartialInRecipe);
            }
        }


        /// <summary>
        /// Serializers that honor NonSerialized skip this field, so subscribers are not saved along
        /// with the flags.
        /// </summary>
        [field: NonSerialized]
        private PropertyChangedEventHandler _propertyChanged;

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
        /// The handler is read once into a local, so handlers added or removed during dispatch do
        /// not affect the current round, and each one receives this instance as sender.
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
