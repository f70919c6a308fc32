/*
 * Describes a certification setup and builds new ones with default parts. A setup has a name,
 * number, type strings, lists of location and group ids, and alarm, room, sample, channel and
 * output parameter objects. Each setter skips an assignment equal to the stored value. Otherwise
 * it stores the value and routes the change through
 * PropertyChangedNotificationInterceptor.Intercept, which receives an action that raises
 * PropertyChanged. CreateNewEmptyCertification composes the default parameter objects and takes
 * the certification type from the default room parameters. This type carries no serialization
 * attributes, and its property names are lower case.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using BrivaTia.v200.Interfaces;

namespace BrivaTia.v200.Concretes
{
    public class Certification : ICertification, INotifyPropertyChanged
    {
        private string _id;
        private ObservableCollection<int> _locations;
        private ObservableCollection<int> _groups;
        private string _name;
        private AlarmParam _alarmParam;
        private RoomParam _roomParam;
        private SampleParam _sampleParam;
        private ChannelParam _channelParam;
        private OutputParam _outputParam;
        private int _certificationNumber;
        private string _certificationType;
        private string _type;

        public event PropertyChangedEventHandler PropertyChanged;

        public string id
        {
            get => _id;
            set
            {
                // Ordinal comparison: null to null is silent, and a change in case alone notifies.
                if (string.Equals(_id, value, StringComparison.Ordinal))
                {
                    return;
                }

                var before = id;
                _id = value;
                var after = id;
                OnPropertyChanged(nameof(id), before, after);
            }
        }

        public ObservableCollection<int> locations
        {
            get => _locations;
            set
            {
                // ObservableCollection does not override Equals, so this is a reference check. A
                // new collection holding the same ids still notifies. Adding or removing ids
                // inside the current collection raises that collection's CollectionChanged, never
                // this property's event.
                if (Equals(_locations, value))
                {
                    return;
                }

                var before = locations;
                _locations = value;
                var after = locations;
                OnPropertyChanged(nameof(locations), before, after);
            }
        }

        public ObservableCollection<int> groups
        {
            get => _groups;
            set
            {
                if (Equals(_groups, value))
                {
                    return;
                }

                var before = groups;
                _groups = value;
                var after = groups;
                OnPropertyChanged(nameof(groups), before, after);
            }
        }

        public string name
        {
            get => _name;
            set
            {
                if (string.Equals(_name, value, StringComparison.Ordinal))
                {
                    return;
                }

                var before = name;
                _name = value;
                var after = name;
                OnPropertyChanged(nameof(name), before, after);
            }
        }

        public AlarmParam alarmParam
        {
            get => _alarmParam;
            set
            {
                // Equals here is the static object.Equals inherited from object. Null to null
                // returns early; otherwise the parameter type's Equals decides.
                if (Equals(_alarmParam, value))
                {
                    return;
                }

                var before = alarmParam;
                _alarmParam = value;
                var after = alarmParam;
                OnPropertyChanged(nameof(alarmParam), before, after);
            }
        }

        public RoomParam roomParam
        {
            get => _roomParam;
            set
            {
                if (Equals(_roomParam, value))
                {
                    return;
                }

                var before = roomParam;
                _roomParam = value;
                var after = roomParam;
                OnPropertyChanged(nameof(roomParam), before, after);
            }
        }

        public SampleParam sampleParam
        {
            get => _sampleParam;
            set
            {
                if (Equals(_sampleParam, value))
                {
                    return;
                }

                var before = sampleParam;
                _sampleParam = value;
                var after = sampleParam;
                OnPropertyChanged(nameof(sampleParam), before, after);
            }
        }

        public ChannelParam channelParam
        {
            get => _channelParam;
            set
            {
                if (Equals(_channelParam, value))
                {
                    return;
                }

                var before = channelParam;
                _channelParam = value;
                var after = channelParam;
                OnPropertyChanged(nameof(channelParam), before, after);
            }
        }

        public OutputParam outputParam
        {
            get => _outputParam;
            set
            {
                if (Equals(_outputParam, value))
                {
                    return;
                }

                var before = outputParam;
                _outputParam = value;
                var after = outputParam;
                OnPropertyChanged(nameof(outputParam), before, after);
            }
        }

        public int certificationNumber
        {
            get => _certificationNumber;
            set
            {
                // Only a different integer notifies; assigning the same number again is silent.
                if (_certificationNumber == value)
                {
                    return;
                }

                var before = certificationNumber;
                _certificationNumber = value;
                var after = certificationNumber;
                OnPropertyChanged(nameof(certificationNumber), before, after);
            }
        }

        public string certificationType
        {
            get => _certificationType;
            set
            {
                if (string.Equals(_certificationType, value, StringComparison.Ordinal))
                {
                    return;
                }

                var before = certificationType;
                _certificationType = value;
                var after = certificationType;
                OnPropertyChanged(nameof(certificationType), before, after);
            }
        }

        public string type { 
            get => _type;
            set
            {
                if (string.Equals(_type, value, StringComparison.Ordinal))
                {
                    return;
                }

                var before = type;
                _type = value;
                var after = type;
                OnPropertyChanged(nameof(type), before, after);
            }
        }

        public static Certification CreateNewEmptyCertification(string newName, int number)
        {
            // SampleParam.CreateDefault and RoomParam.CreateNewDefaultRoomParam are called here,
            // not inside the initializer. This keeps roomParam in a local, so certificationType
            // and the stored roomParam come from the same default room object.
            var sampleParam = SampleParam.CreateDefault();
            var roomParam = RoomParam.CreateNewDefaultRoomParam();
            // The object initializer runs each setter in the order written on a fresh instance.
            // Intercept sees every assignment with a null or zero before value. For example,
            // CreateNewEmptyCertification("Room A", 3) gives name "Room A", certificationNumber 3,
            // locations {1}, groups {0} and type "userGenerated", and leaves id null.
            return new Certification
            {
                name = newName,
                certificationNumber = number,
                certificationType = roomParam.roomType,
                channelParam = ChannelParam.CreateDefault(),
                outputParam = OutputParam.CreateDefault(),
                sampleParam = sampleParam,
                alarmParam = AlarmParam.CreateDefault(),
                roomParam = roomParam,
                locations = new ObservableCollection<int> {1},
                groups = new ObservableCollection<int> {0},
                type = "userGenerated"
            };
        }

        protected void OnPropertyChanged(string propertyName)
        {
            // The handler is copied before the null check, so a concurrent unsubscribe cannot null
            // it mid-call.
            var handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Intercept receives this instance, the raising action, the name and both values.
        /// PropertyChanged fires only if Intercept calls the action.
        /// </summary>
        protected void OnPropertyChanged(string propertyName, object before, object after) {
            Action fireEvent = () =>
            {
                OnPropertyChanged(propertyName);
            };

            PropertyChangedNotificationInterceptor.Intercept(this, fireEvent, propertyName, before, after);
        }
    }
}
