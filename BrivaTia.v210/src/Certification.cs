/*
 * Holds one certification's settings (its name, number, types, parameter objects and lists of
 * location and group ids) and announces every real change to a property. Each setter compares the
 * incoming value with the stored one and returns early when they match. Otherwise it stores the
 * value and passes the property name, the old value and the new value to OnPropertyChanged.
 * OnPropertyChanged gives PropertyChangedNotificationInterceptor a closure that raises
 * PropertyChanged, so listeners hear of a change only when the interceptor invokes that closure.
 * CreateNewEmptyCertification builds an instance populated from the parameter types' own default
 * factories.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using BrivaTia.v200.Concretes;

namespace BrivaTia.v210.Concretes
{
    public class Certification:v200.Concretes.ICertification, INotifyPropertyChanged
    {
        /// <summary>
        /// Raised only by RaisePropertyChanged, which the setters reach only through the closure
        /// built in OnPropertyChanged.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        private string _id;
        public string id
        {
            get { return _id; }
            set
            {
                // The ordinal comparison is case-sensitive, so changing "abc" to "ABC" counts as a
                // change. Assigning null over null does not count, but null to an empty string
                // does.
                if(string.Equals(_id, value, StringComparison.Ordinal))
                    return;

                // Both values are read back through the getter after the early return, so the
                // interceptor always receives a pair that differs.
                var before = this.id;
                _id = value;
                var after = this.id;
                OnPropertyChanged("id", before, after);
            }
        }

        private ObservableCollection<int> _locations;
        public ObservableCollection<int> locations
        {
            get { return _locations; }
            set
            {
                // The static Equals falls back to reference equality for ObservableCollection.
                // Assigning a new collection with the same ids therefore still notifies, while
                // adding or removing items in the current collection raises nothing for this
                // property.
                if(Equals(_locations, value))
                    return;

                var before = this.locations;
                _locations = value;
                var after = this.locations;
                OnPropertyChanged("locations", before, after);
            }
        }

        private ObservableCollection<int> _groups;
        public ObservableCollection<int> groups
        {
            get { return _groups; }
            set
            {
                if(Equals(_groups, value))
                    return;

                var before = this.groups;
                _groups = value;
                var after = this.groups;
                OnPropertyChanged("groups", before, after);
            }
        } 

        private string _name;
        public string name
        {
            get { return _name; }

            set
            {
                if (string.Equals(_name, value, StringComparison.Ordinal))
                    return;

                var before = this.name;
                _name = value;
                var after = this.name;
                OnPropertyChanged("name", before, after);
            }
        }

        private AlarmParam _alarmParam;

        public AlarmParam alarmParam
        {
            get { return _alarmParam; }
            set
            {
                // Whether an equal-looking AlarmParam is skipped depends on how that type
                // implements Equals. The same holds for the other parameter properties below.
                if ((Equals(_alarmParam, value)))
                    return;

                var before = this.alarmParam;
                _alarmParam = value;
                var after = this.alarmParam;
                OnPropertyChanged("alarmParam", before, after);
            }
        }

        private RoomParam _roomParam;
        public RoomParam roomParam
        {
            get { return _roomParam; }
            set
            {
                if (Equals(_roomParam, value))
                    return;

                var before = this.roomParam;
                _roomParam = value;
                var after = this.roomParam;
                OnPropertyChanged("roomParam", before, after);
            }
        }

        private SampleParam _sampleParam;
        public SampleParam sampleParam
        {
            get { return _sampleParam; }
            set
            {
                if (Equals(_sampleParam, value))
                    return;

                var before = this.sampleParam;
                _sampleParam = value;
                var after = this.sampleParam;
                OnPropertyChanged("sampleParam", before, after);
            }
        }

        private ChannelParam _channelParam;
        public ChannelParam channelParam
        {
            get { return _channelParam;}
            set
            {
                if( Equals(_channelParam, value))
                    return;
                var before = this.channelParam;
                _channelParam = value;
                var after = this.channelParam;
                OnPropertyChanged("channelParam", before, after);
            }
        }

        private InstrumentSettingsOutputParam _outputParam;
        public InstrumentSettingsOutputParam outputParam
        {
            get { return _outputParam; }
            set
            {
                if (Equals(_outputParam, value))
                    return;

                var before = this.outputParam;
                _outputParam = value;
                var after = this.outputParam;
                OnPropertyChanged("outputParam", before, after);
            }
        }

        private int _certificationNumber;
        public int certificationNumber
        {
            get { return _certificationNumber; }
            set
            {
                // A plain value comparison, so setting the same number again does nothing.
                if(_certificationNumber == value)
                    return;

                var before = this.certificationNumber;
                _certificationNumber = value;
                var after = this.certificationNumber;
                OnPropertyChanged("certificationNumber", before, after);
            }

        }

        private string _certificationType;
        public string certificationType
        {
            get { return _certificationType; }
            set
            {
                if (string.Equals(_certificationType, value, StringComparison.Ordinal))
                    return;

                var before = this.certificationType;
                _certificationType = value;
                var after = this.certificationType;
                OnPropertyChanged("certificationType", before, after);
            }

        }

        private string _type;
        public string type
        {
            get { return _type; }
            set
            {
                if (string.Equals(_type, value, StringComparison.Ordinal))
                    return;

                var before = this.type;
                _type = value;
                var after = this.type;
                OnPropertyChanged("type", before, after);
            }
        }

        /// <summary>
        /// Returns a certification with default parameters; id is never assigned here, so it stays
        /// null.
        /// </summary>
        public static Certification CreateNewEmptyCertification(string newName, int number)
        {
            var sampleparam = SampleParam.CreateDefault();
            

            var roomparam = RoomParam.CreateNewDefaultRoomParam();
            // The certification type is copied from the default room's roomType, so both start out
            // with the same value.
            var certtype = roomparam.roomType;


            // The object initializer runs each setter in turn, so the interceptor sees one change
            // per assigned property, from null or zero to the default. The exceptions are a null
            // newName and a number of 0, which match the starting values and are skipped.
            // Locations start as the single id 1 and groups as the single id 0.
            var cs = new Certification
            {
                name = newName,
                certificationNumber = number,
                certificationType = certtype,
                channelParam = ChannelParam.CreateDefault(),
                outputParam = InstrumentSettingsOutputParam.CreateDefault(false, false, false, true),
                sampleParam = sampleparam,
                alarmParam = AlarmParam.CreateDefault(),
                roomParam = roomparam,
                locations = new ObservableCollection<int>(){1},
                groups = new ObservableCollection<int>(){0},
                type = "userGenerated"
            };

            return cs;
        }

        protected void RaisePropertyChanged(string propertyName)
        {
            // Copying the delegate to a local first means a subscriber leaving between the null
            // check and the call cannot cause a null invocation.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null) handler(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Callers pass the old and new values as object, so value types such as
        /// certificationNumber are boxed here.
        /// </summary>
        protected void OnPropertyChanged(string propertyName, object before, object after)
        {
            // Deferring the raise in a closure lets the interceptor decide whether and when the
            // event fires, with the old and new values in hand.
            Action onPropertyChanged = () => RaisePropertyChanged(propertyName);
            PropertyChangedNotificationInterceptor.Intercept(this, onPropertyChanged, propertyName, before, after);
        }

    }
}
