/*
 * Holds a mode string and two timer numbers, reporting each through PropertyChanged when it
 * changes. The string setter compares ordinally and the int setters compare by value. Any int is
 * accepted, and nothing ties mode to the timers. Handlers are registered through compare-and-swap
 * accessors and invoked by the null-safe OnPropertyChanged.
 */
namespace BrivaTia.v101.Concretes
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.ComponentModel;
    using System.Threading;

    public class ZeroCountParam: INotifyPropertyChanged
    {
        private string _mode;

        public string mode
        {
            get {
                return this._mode;
            }
            set {
                // The comparison is ordinal and case-sensitive, so mode values that differ only in
                // case are distinct and notify.
                if (string.Equals(this._mode, value, StringComparison.Ordinal)) {
                    return;
                }
                this._mode = value;
                this.OnPropertyChanged(PropertyChangeArgs.mode);
            }
        }

        private int _timer;

        public int timer
        {
            get {
                return this._timer;
            }
            set {
                // For example, changing timer from 0 to 30 stores 30 and raises one timer event,
                // while setting 30 again returns before any store.
                if (this._timer == value) {
                    return;
                }
                this._timer = value;
                this.OnPropertyChanged(PropertyChangeArgs.timer);
            }
        }

        private int _delayTimer;

        public int delayTimer
        {
            get {
                return this._delayTimer;
            }
            set {
                // delayTimer has its own args and is compared separately, so updating timer and
                // delayTimer together raises two events in assignment order.
                if (this._delayTimer == value) {
                    return;
                }
                this._delayTimer = value;
                this.OnPropertyChanged(PropertyChangeArgs.delayTimer);
            }
        }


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
            // Removing a handler that was never added returns the same list, so CompareExchange
            // succeeds at once and nothing changes.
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

        protected void OnPropertyChanged(PropertyChangedEventArgs eventArgs)
        {
            PropertyChangedEventHandler handler = this._propertyChanged;
            if (handler != null) {
                handler(this, eventArgs);
            }
        }
    }
}
