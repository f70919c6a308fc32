/*
 * Groups the main view's state: a main string and five settings sub-objects. Each setter compares
 * with the stored value and returns on equality. Otherwise it stores the value and raises
 * PropertyChanged through OnPropertyChanged to handlers added by the compare-and-swap accessors.
 * The object sits under ViewParam.mainView, and ViewParam does not relay these notifications, so
 * listeners must subscribe to this instance directly.
 */
namespace BrivaTia.v101.Concretes
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.ComponentModel;
    using System.Threading;

    public class MainView: INotifyPropertyChanged
    {
        private string _main;

        public string main
        {
            get {
                return this._main;
            }
            set {
                // Only an exact ordinal character match suppresses the event. Null to null is a
                // match, but null to an empty string is not.
                if (string.Equals(this._main, value, StringComparison.Ordinal)) {
                    return;
                }
                this._main = value;
                this.OnPropertyChanged(PropertyChangeArgs.main);
            }
        }

        private DataTableSettings _dataTableSettings;

        public DataTableSettings dataTableSettings
        {
            get {
                return this._dataTableSettings;
            }
            set {
                // When both sides are non-null, object.Equals falls back to the settings type's
                // own Equals, which decides whether an instance with the same contents counts as
                // unchanged. Two nulls always compare equal, so clearing an already-null field
                // raises nothing.
                if (object.Equals(this._dataTableSettings, value)) {
                    return;
                }
                this._dataTableSettings = value;
                this.OnPropertyChanged(PropertyChangeArgs.dataTableSettings);
            }
        }

        private HistorySettings _historySettings;

        public HistorySettings historySettings
        {
            get {
                return this._historySettings;
            }
            set {
                if (object.Equals(this._historySettings, value)) {
                    return;
                }
                this._historySettings = value;
                this.OnPropertyChanged(PropertyChangeArgs.historySettings);
            }
        }

        private HistogramSettings _histogramSettings;

        public HistogramSettings histogramSettings
        {
            get {
                return this._histogramSettings;
            }
            set {
                if (object.Equals(this._histogramSettings, value)) {
                    return;
                }
                this._histogramSettings = value;
                this.OnPropertyChanged(PropertyChangeArgs.histogramSettings);
            }
        }

        private GraphSettings _graphSettings;

        public GraphSettings graphSettings
        {
            get {
                return this._graphSettings;
            }
            set {
                if (object.Equals(this._graphSettings, value)) {
                    return;
                }
                this._graphSettings = value;
                this.OnPropertyChanged(PropertyChangeArgs.graphSettings);
            }
        }

        private EnvironmentalSettings _environmentalSettings;

        public EnvironmentalSettings environmentalSettings
        {
            get {
                return this._environmentalSettings;
            }
            set {
                if (object.Equals(this._environmentalSettings, value)) {
                    return;
                }
                this._environmentalSettings = value;
                this.OnPropertyChanged(PropertyChangeArgs.environmentalSettings);
            }
        }


        /// <summary>
        /// Field-based serializers that honor NonSerialized skip this field, so a MainView restored
        /// that way starts without subscribers.
        /// </summary>
        [field: NonSerialized]
        private PropertyChangedEventHandler _propertyChanged;

        public event PropertyChangedEventHandler PropertyChanged
        {
            // The loop retries until the combined list is installed over exactly the list it was
            // built from, so two threads subscribing at once both end up in the list.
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
        /// Each call delivers this MainView as sender together with the passed args, and with no
        /// subscribers the null check makes it a no-op.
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
