/*
 * Describes history settings as an ObservableCollection of Column2 entries, each with an enable
 * flag, a channel index and four string options; Column2 matches Column in DataTableSettings apart
 * from channelIndex. Both classes use the same setter shape: compare, and on a difference read the
 * old value, store, read the new one and call OnPropertyChanged. That method wraps
 * RaisePropertyChanged in a delegate and hands it to
 * PropertyChangedNotificationInterceptor.Intercept. HistorySettings reports only the replacement
 * of its collection; changes inside the collection or to a Column2 show up only through those
 * objects' own events.
 */
using System;
using System.ComponentModel;
using System.Collections.ObjectModel;

namespace BrivaTia.v200.Concretes
{
    public class Column2 : INotifyPropertyChanged
    {
        private bool _enable;
        /// <summary>
        /// Stored as given: there is no bounds check, and nothing here keeps indexes unique within
        /// the collection, so two entries may share an index.
        /// </summary>
        private int _channelIndex;
        private String _countOrWarningOrAlarm;
        private String _cumuOrDiff;
        private String _rawOrNorm;
        private String _normUnits;

        public bool enable
        {
            get { return _enable; }
            set
            {
                if (_enable != value)
                {
                    var hookOldValue = enable;
                    _enable = value;
                    var hookNewValue = enable;
                    OnPropertyChanged("enable", hookOldValue, hookNewValue);
                }
            }
        }

        public int channelIndex
        {
            get { return _channelIndex; }
            set
            {
                // Equal ints return early; changing channelIndex from 2 to 3 sends before = 2 and
                // after = 3 to the interceptor.
                if (_channelIndex != value)
                {
                    var hookOldValue = channelIndex;
                    _channelIndex = value;
                    var hookNewValue = channelIndex;
                    OnPropertyChanged("channelIndex", hookOldValue, hookNewValue);
                }
            }
        }

        public string countOrWarningOrAlarm
        {
            get { return _countOrWarningOrAlarm; }
            set
            {
                // Ordinal comparison counts a change in case alone, or null against the empty
                // string, as a change.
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
        /// The field: target marks the event's hidden delegate field NonSerialized, so field-based
        /// serializers skip subscribers.
        /// </summary>
        [field: NonSerializedAttribute()]
        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName)
        {
            // Copying the delegate first prevents a null call if the last handler is removed after
            // the check.
            var propertyChanged = PropertyChanged;
            if (propertyChanged != null)
            {
                propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        protected void OnPropertyChanged(string propertyName, object before, object after)
        {
            // The captured name is used only when Intercept runs the delegate; before and after
            // never reach the event arguments.
            Action onPropChanged = () => RaisePropertyChanged(propertyName);
            PropertyChangedNotificationInterceptor.Intercept(
                  this,
                  onPropChanged,
                  propertyName,
                  before,
                  after);
        }
    }

    public class HistorySettings : INotifyPropertyChanged
    {
        private ObservableCollection<Column2> _column;

        public ObservableCollection<Column2> column
        {
            get { return _column; }
            set
            {
                // This is a reference comparison, because ObservableCollection does not override
                // Equals: assigning a different instance with identical Column2 items notifies,
                // while Add, Remove or editing an item does not pass through here.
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
