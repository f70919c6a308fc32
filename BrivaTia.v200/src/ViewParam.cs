/*
 * Holds view and zero-count parameters as plain observable objects: ViewParam owns a MainView and
 * a SettingView, and MainView in turn owns the data-table, history, histogram, graph and
 * environmental settings objects. Every setter in every class has the same shape: compare the
 * stored value with the incoming one, return early when they match, otherwise store it and pass
 * the property name with the old and new values to OnPropertyChanged. OnPropertyChanged does not
 * raise the event directly; it wraps the raise in an Action and hands that to
 * PropertyChangedNotificationInterceptor.Intercept, so PropertyChanged fires only if and when that
 * action runs. No class here subscribes to its children, so an edit inside a nested object is
 * reported only by that object. Warning CS0108 about hiding inherited members is off for the whole
 * file and restored after the last class.
 */
#pragma warning disable 108 // new keyword hiding

namespace BrivaTia.v200.Concretes
{
    using System;
    using System.ComponentModel;

    /// <summary>
    /// Histogram view options: a collection of channel enable flags plus five string selectors.
    /// Every string is compared ordinally, so a change of letter case alone counts as a change and
    /// goes to the interceptor.
    /// </summary>
    public class HistogramSettings : INotifyPropertyChanged
    {
        /// <summary>
        /// The setter stores whatever collection reference it receives without copying, so the
        /// caller and this object share one instance and item edits made through either are seen by
        /// both.
        /// </summary>
        private System.Collections.ObjectModel.ObservableCollection<bool> _channelEnables;
        private string _countOrWarningOrAlarm;
        private string _cumuOrDiff;
        private string _rawOrNorm;
        private string _normUnits;
        private string _linearOrLogarithmic;

        public System.Collections.ObjectModel.ObservableCollection<bool> channelEnables
        {
            get { return _channelEnables; }

            set
            {
                // This is the static object.Equals: two nulls match, null against non-null does
                // not, and otherwise ObservableCollection compares by reference. Assigning a new
                // collection with identical items therefore still counts as a change, while
                // adding, removing or toggling items in the current collection never reaches this
                // setter at all.
                if (Equals(_channelEnables, value))
                {
                    return;
                }

                // before is read ahead of the assignment and after is read back from the field, so
                // the interceptor gets the old and new values; for a collection these are the two
                // references, not snapshots of their contents.
                var before = _channelEnables;
                _channelEnables = value;
                var after = _channelEnables;
                this.OnPropertyChanged("channelEnables", before, after);
            }
        }

        public string countOrWarningOrAlarm
        {
            get { return _countOrWarningOrAlarm; }

            set
            {
                // Ordinal test: "Log" against "log" differs and is reported, null against null
                // matches and returns early, but null against an empty string differs and is
                // reported.
                if (string.Equals(_countOrWarningOrAlarm, value, global::System.StringComparison.Ordinal))
                {
                    return;
                }

                var before = _countOrWarningOrAlarm;
                _countOrWarningOrAlarm = value;
                var after = _countOrWarningOrAlarm;
                this.OnPropertyChanged("countOrWarningOrAlarm", before, after);
            }
        }

        public string cumuOrDiff
        {
            get { return _cumuOrDiff; }

            set
            {
                if (string.Equals(_cumuOrDiff, value, global::System.StringComparison.Ordinal))
                {
                    return;
                }

                var before = _cumuOrDiff;
                _cumuOrDiff = value;
                var after = _cumuOrDiff;
                this.OnPropertyChanged("cumuOrDiff", before, after);
            }
        }

        public string rawOrNorm
        {
            get { return _rawOrNorm; }

            set
            {
                if (string.Equals(_rawOrNorm, value, global::System.StringComparison.Ordinal))
                {
                    return;
                }

                var before = _rawOrNorm;
                _rawOrNorm = value;
                var after = _rawOrNorm;
                this.OnPropertyChanged("rawOrNorm", before, after);
            }
        }

        public string normUnits
        {
            get { return _normUnits; }

            set
            {
                if (string.Equals(_normUnits, value, global::System.StringComparison.Ordinal))
                {
                    return;
                }

                var before = _normUnits;
                _normUnits = value;
                var after = _normUnits;
                this.OnPropertyChanged("normUnits", before, after);
            }
        }

        public string linearOrLogarithmic
        {
            get { return _linearOrLogarithmic; }

            set
            {
                if (string.Equals(_linearOrLogarithmic, value, global::System.StringComparison.Ordinal))
                {
                    return;
                }

                var before = _linearOrLogarithmic;
                _linearOrLogarithmic = value;
                var after = _linearOrLogarithmic;
                this.OnPropertyChanged("linearOrLogarithmic", before, after);
            }
        }

        /// <summary>
        /// The field: target puts NonSerialized on the compiler-generated delegate field behind the
        /// event, so serializers that honor it skip the subscriber list instead of trying to
        /// serialize every listening object.
        /// </summary>
        [field: NonSerializedAttribute()]
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Copies the delegate to a local before the null check so a handler removed on another
        /// thread between the check and the call cannot lead to invoking null. With no subscribers
        /// it does nothing.
        /// </summary>
        protected void RaisePropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = this.PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Builds a closure over propertyName that calls RaisePropertyChanged and gives it,
        /// together with this sender and the old and new values, to the interceptor. Code that
        /// calls RaisePropertyChanged directly bypasses the interceptor and its before and after
        /// values.
        /// </summary>
        protected void OnPropertyChanged(string propertyName, object before, object after)
        {
            Action action = new Action(delegate() {
                this.RaisePropertyChanged(propertyName);
            });
            PropertyChangedNotificationInterceptor.Intercept(this, action, propertyName, before, after);
        }
    }

    /// <summary>
    /// Graph view options: the same five string selectors as HistogramSettings, but a single
    /// channel chosen by index instead of a set of enable flags.
    /// </summary>
    public class GraphSettings : INotifyPropertyChanged
    {
        /// <summary>
        /// No bounds are checked anywhere here, so any int, including negative values, is stored
        /// and reported.
        /// </summary>
        private int _channelIndex;
        private string _countOrWarningOrAlarm;
        private string _cumuOrDiff;
        private string _rawOrNorm;
        private string _normUnits;
        private string _linearOrLogarithmic;

        public int channelIndex
        {
            get { return _channelIndex; }

            set
            {
                // Plain value comparison: setting 3 while 3 is stored returns with no interceptor
                // call, while going from 3 to 4 passes before 3 and after 4, both boxed as
                // objects.
                if (_channelIndex == value)
                {
                    return;
                }

                var before = _channelIndex;
                _channelIndex = value;
                var after = _channelIndex;
                this.OnPropertyChanged("channelIndex", before, after);
            }
        }

        public string countOrWarningOrAlarm
        {
            get { return _countOrWarningOrAlarm; }

            set
            {
                // Same ordinal rule as the histogram selectors, so the two classes treat identical
                // strings the same way.
                if (string.Equals(_countOrWarningOrAlarm, value, global::System.StringComparison.Ordinal))
                {
                    return;
                }

                var before = _countOrWarningOrAlarm;
                _countOrWarningOrAlarm = value;
                var after = _countOrWarningOrAlarm;
                this.OnPropertyChanged("countOrWarningOrAlarm", before, after);
            }
        }

        public string cumuOrDiff
        {
            get { return _cumuOrDiff; }

            set
            {
                if (string.Equals(_cumuOrDiff, value, global::System.StringComparison.Ordinal))
                {
                    return;
                }

                var before = _cumuOrDiff;
                _cumuOrDiff = value;
                var after = _cumuOrDiff;
                this.OnPropertyChanged("cumuOrDiff", before, after);
            }
        }

        public string rawOrNorm
        {
            get { return _rawOrNorm; }

            set
            {
                if (string.Equals(_rawOrNorm, value, global::System.StringComparison.Ordinal))
                {
                    return;
                }

                var before = _rawOrNorm;
                _rawOrNorm = value;
                var after = _rawOrNorm;
                this.OnPropertyChanged("rawOrNorm", before, after);
            }
        }

        public string normUnits
        {
            get { return _normUnits; }

            set
            {
                if (string.Equals(_normUnits, value, global::System.StringComparison.Ordinal))
                {
                    return;
                }

                var before = _normUnits;
                _normUnits = value;
                var after = _normUnits;
                this.OnPropertyChanged("normUnits", before, after);
            }
        }

        public string linearOrLogarithmic
        {
            get { return _linearOrLogarithmic; }

            set
            {
                if (string.Equals(_linearOrLogarithmic, value, global::System.StringComparison.Ordinal))
                {
                    return;
                }

                var before = _linearOrLogarithmic;
                _linearOrLogarithmic = value;
                var after = _linearOrLogarithmic;
                this.OnPropertyChanged("linearOrLogarithmic", before, after);
            }
        }

        /// <summary>
        /// Same pattern as in HistogramSettings: subscribers are kept out of serialization.
        /// </summary>
        [field: NonSerializedAttribute()]
        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = this.PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Each class carries its own copy of this helper, so a change to how notifications are
        /// routed has to be made in every class in this file.
        /// </summary>
        protected void OnPropertyChanged(string propertyName, object before, object after)
        {
            Action action = new Action(delegate() {
                this.RaisePropertyChanged(propertyName);
            });
            PropertyChangedNotificationInterceptor.Intercept(this, action, propertyName, before, after);
        }
    }

    /// <summary>
    /// Settings for analog inputs: a collection of enable flags and a collection of unit strings.
    /// Nothing here ties their lengths together, so code that reads both with one index must allow
    /// for a mismatch.
    /// </summary>
    public class EnvironmentalSettings : INotifyPropertyChanged
    {
        private System.Collections.ObjectModel.ObservableCollection<bool> _analogEnables;
        private System.Collections.ObjectModel.ObservableCollection<string> _analogUnits;

        public System.Collections.ObjectModel.ObservableCollection<bool> analogEnables
        {
            get { return _analogEnables; }

            set
            {
                // Reference comparison as for channelEnables: only replacing the whole collection
                // is reported by this object.
                if (Equals(_analogEnables, value))
                {
                    return;
                }

                var before = _analogEnables;
                _analogEnables = value;
                var after = _analogEnables;
                this.OnPropertyChanged("analogEnables", before, after);
            }
        }

        public System.Collections.ObjectModel.ObservableCollection<string> analogUnits
        {
            get { return _analogUnits; }

            set
            {
                // Same rule for the unit strings: changing one entry in place is not seen by this
                // setter.
                if (Equals(_analogUnits, value))
                {
                    return;
                }

                var before = _analogUnits;
                _analogUnits = value;
                var after = _analogUnits;
                this.OnPropertyChanged("analogUnits", before, after);
            }
        }

        [field: NonSerializedAttribute()]
        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = this.PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }

        protected void OnPropertyChanged(string propertyName, object before, object after)
        {
            Action action = new Action(delegate() {
                this.RaisePropertyChanged(propertyName);
            });
            PropertyChangedNotificationInterceptor.Intercept(this, action, propertyName, before, after);
        }
    }

    /// <summary>
    /// Groups the string main with the five settings objects used by the main view.
    /// </summary>
    public class MainView : INotifyPropertyChanged
    {
        private string _main;
        /// <summary>
        /// Settings objects are held by reference; MainView never copies them, so callers that keep
        /// a reference can change their contents without MainView reporting anything.
        /// </summary>
        private DataTableSettings _dataTableSettings;
        private HistorySettings _historySettings;
        private HistogramSettings _histogramSettings;
        private GraphSettings _graphSettings;
        private EnvironmentalSettings _environmentalSettings;

        public string main
        {
            get { return _main; }

            set
            {
                if (string.Equals(_main, value, global::System.StringComparison.Ordinal))
                {
                    return;
                }

                var before = _main;
                _main = value;
                var after = _main;
                this.OnPropertyChanged("main", before, after);
            }
        }

        public DataTableSettings dataTableSettings
        {
            get { return _dataTableSettings; }

            set
            {
                // The static Equals returns true for the same reference or two nulls, false when
                // only one side is null, and otherwise calls the instance Equals of
                // DataTableSettings, so that type's own equality decides whether a replacement is
                // reported.
                if (Equals(_dataTableSettings, value))
                {
                    return;
                }

                var before = _dataTableSettings;
                _dataTableSettings = value;
                var after = _dataTableSettings;
                this.OnPropertyChanged("dataTableSettings", before, after);
            }
        }

        public HistorySettings historySettings
        {
            get { return _historySettings; }

            set
            {
                if (Equals(_historySettings, value))
                {
                    return;
                }

                var before = _historySettings;
                _historySettings = value;
                var after = _historySettings;
                this.OnPropertyChanged("historySettings", before, after);
            }
        }

        public HistogramSettings histogramSettings
        {
            get { return _histogramSettings; }

            set
            {
                // HistogramSettings does not override Equals, so this is a reference test: a fresh
                // instance with identical values still raises histogramSettings.
                if (Equals(_histogramSettings, value))
                {
                    return;
                }

                var before = _histogramSettings;
                _histogramSettings = value;
                var after = _histogramSettings;
                this.OnPropertyChanged("histogramSettings", before, after);
            }
        }

        public GraphSettings graphSettings
        {
            get { return _graphSettings; }

            set
            {
                // GraphSettings also keeps the default Equals, so again only a different instance
                // counts as a change.
                if (Equals(_graphSettings, value))
                {
                    return;
                }

                var before = _graphSettings;
                _graphSettings = value;
                var after = _graphSettings;
                this.OnPropertyChanged("graphSettings", before, after);
            }
        }

        public EnvironmentalSettings environmentalSettings
        {
            get { return _environmentalSettings; }

            set
            {
                // Same reference test for EnvironmentalSettings; setting the same instance again
                // returns early.
                if (Equals(_environmentalSettings, value))
                {
                    return;
                }

                var before = _environmentalSettings;
                _environmentalSettings = value;
                var after = _environmentalSettings;
                this.OnPropertyChanged("environmentalSettings", before, after);
            }
        }

        /// <summary>
        /// Subscribers here hear only about a new main string or replacement of a whole settings
        /// object, not edits inside those objects, since MainView does not listen to their events.
        /// </summary>
        [field: NonSerializedAttribute()]
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName)
        {
            System.ComponentModel.PropertyChangedEventHandler handler = this.PropertyChanged;
            if (handler != null)
                handler(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
        }

        protected void OnPropertyChanged(string propertyName, object before, object after)
        {
            Action action = new Action(delegate() {
                this.RaisePropertyChanged(propertyName);
            });
            PropertyChangedNotificationInterceptor.Intercept(this, action, propertyName, before, after);
        }
    }

    /// <summary>
    /// Holds one string for the settings view and reports it through the same interceptor path as
    /// the other classes.
    /// </summary>
    public class SettingView : INotifyPropertyChanged
    {
        private string _setting;

        public string setting
        {
            get { return _setting; }

            set
            {
                // Ordinal comparison, so case-only edits to the string are reported.
                if (string.Equals(_setting, value, global::System.StringComparison.Ordinal))
                {
                    return;
                }

                var before = _setting;
                _setting = value;
                var after = _setting;
                this.OnPropertyChanged("setting", before, after);
            }
        }


        [field: NonSerializedAttribute()]
        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = this.PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }

        protected void OnPropertyChanged(string propertyName, object before, object after)
        {
            Action action = new Action(delegate() {
                this.RaisePropertyChanged(propertyName);
            });
            PropertyChangedNotificationInterceptor.Intercept(this, action, propertyName, before, after);
        }
    }

    /// <summary>
    /// Root of the view tree. Following every change needs a subscription at each level, because
    /// each object reports only its own properties and not those of the objects it holds.
    /// </summary>
    public class ViewParam : INotifyPropertyChanged
    {
        private MainView _mainView;
        private SettingView _settingView;

        public MainView mainView
        {
            get { return _mainView; }

            set
            {
                // MainView and SettingView keep the default Equals, so a replacement instance is
                // reported even when its contents match.
                if (Equals(_mainView, value))
                {
                    return;
                }

                var before = _mainView;
                _mainView = value;
                var after = _mainView;
                this.OnPropertyChanged("mainView", before, after);
            }
        }

        public SettingView settingView
        {
            get { return _settingView; }

            set
            {
                if (Equals(_settingView, value))
                {
                    return;
                }

                var before = _settingView;
                _settingView = value;
                var after = _settingView;
                this.OnPropertyChanged("settingView", before, after);
            }
        }

        [field: NonSerializedAttribute()]
        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = this.PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// The event for mainView or settingView runs only through the interceptor, the same as
        /// everywhere else in the file.
        /// </summary>
        protected void OnPropertyChanged(string propertyName, object before, object after)
        {
            Action action = new Action(delegate() {
                this.RaisePropertyChanged(propertyName);
            });
            PropertyChangedNotificationInterceptor.Intercept(this, action, propertyName, before, after);
        }

    }

    /// <summary>
    /// Zero-count parameters: a mode string and two integer timers. No ranges are enforced, so zero
    /// or negative timer values are stored and reported like any other.
    /// </summary>
    public class ZeroCountParam : INotifyPropertyChanged
    {
        private string _mode;
        private int _timer;
        private int _delayTimer;

        public string mode
        {
            get { return _mode; }

            set
            {
                // Ordinal test, so a mode differing only in case is stored and reported as a
                // change.
                if (string.Equals(_mode, value, global::System.StringComparison.Ordinal))
                {
                    return;
                }

                var before = _mode;
                _mode = value;
                var after = _mode;
                this.OnPropertyChanged("mode", before, after);
            }
        }

        public int timer
        {
            get { return _timer; }

            set
            {
                // Example: with timer at 30, assigning 30 returns early; assigning 0 stores it and
                // passes before 30 and after 0 to the interceptor.
                if (_timer == value)
                {
                    return;
                }

                var before = _timer;
                _timer = value;
                var after = _timer;
                this.OnPropertyChanged("timer", before, after);
            }
        }

        public int delayTimer
        {
            get { return _delayTimer; }

            set
            {
                // Same value test for delayTimer; it is independent of timer and nothing here
                // relates the two.
                if (_delayTimer == value)
                {
                    return;
                }

                var before = _delayTimer;
                _delayTimer = value;
                var after = _delayTimer;
                this.OnPropertyChanged("delayTimer", before, after);
            }
        }

        [field: NonSerializedAttribute()]
        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = this.PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// As in the other classes, the event for mode, timer or delayTimer is raised only through
        /// the action given to the interceptor.
        /// </summary>
        protected void OnPropertyChanged(string propertyName, object before, object after)
        {
            Action action = new Action(delegate() {
                this.RaisePropertyChanged(propertyName);
            });
            PropertyChangedNotificationInterceptor.Intercept(this, action, propertyName, before, after);
        }
    }
}
#pragma warning restore 108
