/*
 * Keeps a list of per-column settings as objects that announce their changes: DataTableSettings
 * owns an ObservableCollection of Column, and each Column holds an on/off flag plus four string
 * options. Each setter compares the stored value with the incoming one and returns quietly when
 * they match. Otherwise it reads the old value, stores the new one, reads it back and passes both
 * to OnPropertyChanged. That method wraps RaisePropertyChanged in a delegate and hands it, with
 * the name and both values, to PropertyChangedNotificationInterceptor.Intercept, so whether and
 * when PropertyChanged is raised is decided by that call.
 */
using System;
using System.ComponentModel;
using System.Collections.ObjectModel;

namespace BrivaTia.v200.Concretes
{
    public class Column : INotifyPropertyChanged
    {
        private bool _enable;
        private String _countOrWarningOrAlarm;
        private String _cumuOrDiff;
        private String _rawOrNorm;
        private String _normUnits;

        public bool enable
        {
            get { return _enable; }
            set
            {
                // Equal values return before any notification, so assigning true to a column that
                // is already enabled reaches neither the interceptor nor subscribers.
                if (_enable != value)
                {
                    // Old and new values are read through the getter around the store; going from
                    // false to true passes before = false and after = true to the interceptor.
                    var hookOldValue = enable;
                    _enable = value;
                    var hookNewValue = enable;
                    OnPropertyChanged("enable", hookOldValue, hookNewValue);
                }
            }
        }

        public string countOrWarningOrAlarm
        {
            get { return _countOrWarningOrAlarm; }
            set
            {
                // Ordinal comparison is case-sensitive and ignores culture: "Warning" replacing
                // "warning" counts as a change, and so does null replaced by the empty string.
                if (!String.Equals(_countOrWarningOrAlarm, value, StringComparison.Ordinal))
                {
                    var hookOldValue = countOrWarningOrAlarm;
                    _countOrWarningOrAlarm = value;
                    var hookNewValue = countOrWarningOrAlarm;
                    OnPropertyChanged("countOrWarningOrAlarm", hookOldValue, hookNewValue);
                }
            }
        }

        public string cumuOrDiff
        {
            get { return _cumuOrDiff; }
            set
            {
                if (!String.Equals(_cumuOrDiff, value, StringComparison.Ordinal))
                {
                    var hookOldValue = cumuOrDiff;
                    _cumuOrDiff = value;
                    var hookNewValue = cumuOrDiff;
                    OnPropertyChanged("cumuOrDiff", hookOldValue, hookNewValue);
                }
            }
        }

        public string rawOrNorm
        {
            get { return _rawOrNorm; }
            set
            {
                if (!String.Equals(_rawOrNorm, value, StringComparison.Ordinal))
                {
                    var hookOldValue = rawOrNorm;
                    _rawOrNorm = value;
                    var hookNewValue = rawOrNorm;
                    OnPropertyChanged("rawOrNorm", hookOldValue, hookNewValue);
                }
            }
        }

        public string normUnits
        {
            get { return _normUnits; }
            set
            {
                if (!String.Equals(_normUnits, value, StringComparison.Ordinal))
                {
                    var hookOldValue = normUnits;
                    _normUnits = value;
                    var hookNewValue = normUnits;
                    OnPropertyChanged("normUnits", hookOldValue, hookNewValue);
                }
            }
        }


        /// <summary>
        /// The field: target puts NonSerialized on the compiler-generated delegate field behind the
        /// event, so field-based serializers skip the subscriber list.
        /// </summary>
        [field: NonSerializedAttribute()]
        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName)
        {
            // Copying the delegate first means a handler removed on another thread between the
            // null test and the call cannot cause a null invocation.
            var propertyChanged = PropertyChanged;
            if (propertyChanged != null)
            {
                propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        protected void OnPropertyChanged(string propertyName, object before, object after)
        {
            // The lambda captures propertyName and does nothing until Intercept invokes it; before
            // and after reach only Intercept, never the event arguments.
            Action onPropChanged = () => RaisePropertyChanged(propertyName);
            PropertyChangedNotificationInterceptor.Intercept(
                  this,
                  onPropChanged,
                  propertyName,
                  before,
                  after);
        }
    }

    public class DataTableSettings : INotifyPropertyChanged
    {
        private ObservableCollection<Column> _column;

        public ObservableCollection<Column> column
        {
            get { return _column; }
            set
            {
                // ObservableCollection does not override Equals, so this compares references: a
                // new instance with the same items still notifies, while adding, removing or
                // editing Column items in the current collection never passes through this setter.
                if (!object.Equals(_column, value))
                {
                    var hookOldValue = column;
                    _column = value;
                    var hookNewValue = column;
                    OnPropertyChanged("column", hookOldValue, hookNewValue);
                }
            }
        }


        [field: NonSerializedAttribute()]
        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName)
        {
            var propertyChanged = PropertyChanged;
            if (propertyChanged != null)
            {
                propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        protected void OnPropertyChanged(string propertyName, object before, object after)
        {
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
