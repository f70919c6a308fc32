/*
 * Stores display options (brightness, decimal mark, digit grouping, language and an integer
 * calibration reminder) as an object that announces its changes. Each setter returns early on an
 * equal value, compares strings ordinally, and on a change sends the old and new values through
 * OnPropertyChanged to PropertyChangedNotificationInterceptor.Intercept, along with a delegate
 * that raises PropertyChanged. No setter checks ranges or formats; any value given is stored and
 * reported.
 */
using System;
using System.ComponentModel;

namespace BrivaTia.v200.Concretes
{
    public class DisplayParam : INotifyPropertyChanged
    {
        private int _brightness;
        private string _decimalMark;
        private string _digitGrouping;
        private string _language;
        private int _calibrationReminder;

        public int brightness
        {
            get { return _brightness; }
            set
            {
                // There is no range check: brightness 150 or -1 is stored and passed on like any
                // other change.
                if (_brightness != value)
                {
                    var hookOldValue = brightness;
                    _brightness = value;
                    var hookNewValue = brightness;
                    OnPropertyChanged("brightness", hookOldValue, hookNewValue);
                }
            }
        }

        public string decimalMark
        {
            get { return _decimalMark; }
            set
            {
                // Ordinal comparison means "," replacing "." notifies, and null replaced by the
                // empty string also notifies.
                if(!String.Equals(_decimalMark, value, StringComparison.Ordinal))
                {
                    var hookOldValue = decimalMark;
                    _decimalMark = value;
                    var hookNewValue = decimalMark;
                    OnPropertyChanged("decimalMark", hookOldValue, hookNewValue);
                }
            }
        }

        public string digitGrouping
        {
            get { return _digitGrouping; }
            set
            {
                if (!String.Equals(_digitGrouping, value, StringComparison.Ordinal))
                {
                    var hookOldValue = digitGrouping;
                    _digitGrouping = value;
                    var hookNewValue = digitGrouping;
                    OnPropertyChanged("digitGrouping", hookOldValue, hookNewValue);
                }
            }
        }

        public string language
        {
            get { return _language; }
            set
            {
                if (!String.Equals(_language, value, StringComparison.Ordinal))
                {
                    var hookOldValue = language;
                    _language = value;
                    var hookNewValue = language;
                    OnPropertyChanged("language", hookOldValue, hookNewValue);
                }
            }
        }

        public int calibrationReminder
        {
            get { return _calibrationReminder; }
            set
            {
                // Setting the same reminder value again, such as 30 over 30, returns here with no
                // notification.
                if (_calibrationReminder != value)
                {
                    var hookOldValue = calibrationReminder;
                    _calibrationReminder = value;
                    var hookNewValue = calibrationReminder;
                    OnPropertyChanged("calibrationReminder", hookOldValue, hookNewValue);
                }
            }
        }


        [field: NonSerializedAttribute()]
        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName)
        {
            // The local copy keeps a handler unsubscribed on another thread from causing a null
            // invocation.
            var propertyChanged = PropertyChanged;
            if (propertyChanged != null)
            {
                propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        protected void OnPropertyChanged(string propertyName, object before, object after)
        {
            // The raise delegate runs only if Intercept invokes it.
            Action onPropChanged = () => RaisePropertyChanged(propertyName);
            PropertyChangedNotificationInterceptor.Intercept(
                  this,
                  onPropChanged,
                  propertyName,
                  before,
                  after);
        }
    }
}
