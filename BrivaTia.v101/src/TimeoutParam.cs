/*
 * Holds a timer number and two on/off options, raising PropertyChanged for whichever one actually
 * changes value. Setters compare, store, then notify through OnPropertyChanged. The add/remove
 * accessors keep the handler list consistent under concurrent subscription with a retry loop. The
 * setters accept any int, including zero and negatives, and leave range checks to callers.
 */
namespace BrivaTia.v101.Concretes
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.ComponentModel;
    using System.Threading;

    public class TimeoutParam: INotifyPropertyChanged
    {
        private int _timer;

        public int timer
        {
            get {
                return this._timer;
            }
            set {
                // The timer setter raises PropertyChangeArgs.timer, the same args that
                // ZeroCountParam.timer raises, so a handler attached to both objects can tell them
                // apart only by sender.
                if (this._timer == value) {
                    return;
                }
                this._timer = value;
                this.OnPropertyChanged(PropertyChangeArgs.timer);
            }
        }

        private bool _autoLock;

        public bool autoLock
        {
            get {
                return this._autoLock;
            }
            set {
                if (this._autoLock == value) {
                    return;
                }
                // The value is stored before notifying, so a handler reading autoLock sees the new
                // state.
                this._autoLock = value;
                this.OnPropertyChanged(PropertyChangeArgs.autoLock);
            }
        }

        private bool _samplingTimeout;

        public bool samplingTimeout
        {
            get {
                return this._samplingTimeout;
            }
            set {
                if (this._samplingTimeout == value) {
                    return;
                }
                this._samplingTimeout = value;
                this.OnPropertyChanged(PropertyChangeArgs.samplingTimeout);
            }
        }


        [field: NonSerialized]
        private PropertyChangedEventHandler _propertyChanged;

        /// <summary>
        /// Each add builds a new delegate and installs it only if no other thread replaced the list
        /// meanwhile; otherwise it retries with the newer list.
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
        /// A handler exception propagates out of the setter after the field has already been
        /// updated.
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
