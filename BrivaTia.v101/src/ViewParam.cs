/*
 * Pairs a MainView and a SettingView and raises PropertyChanged when either reference is replaced.
 * An instance serves as the viewParam of InstrumentSettings, giving the path InstrumentSettings to
 * ViewParam to MainView or SettingView. Each level notifies only about its own properties, so a
 * change to mainView.main is raised by MainView alone.
 */
namespace BrivaTia.v101.Concretes
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.ComponentModel;
    using System.Threading;

    public class ViewParam: INotifyPropertyChanged
    {
        private MainView _mainView;

        public MainView mainView
        {
            get {
                return this._mainView;
            }
            set {
                // MainView and SettingView do not override Equals, so this compares references.
                // Assigning a different instance with identical contents still notifies, while
                // reassigning the same instance, or null over null, does not.
                if (object.Equals(this._mainView, value)) {
                    return;
                }
                this._mainView = value;
                this.OnPropertyChanged(PropertyChangeArgs.mainView);
            }
        }

        private SettingView _settingView;

        public SettingView settingView
        {
            get {
                return this._settingView;
            }
            set {
                if (object.Equals(this._settingView, value)) {
                    return;
                }
                this._settingView = value;
                this.OnPropertyChanged(PropertyChangeArgs.settingView);
            }
        }


        /// <summary>
        /// The add/remove accessors and OnPropertyChanged share this field, and field-based
        /// serializers honoring NonSerialized skip it.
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
        /// The local copy keeps the field from turning null between the check and the invocation.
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
