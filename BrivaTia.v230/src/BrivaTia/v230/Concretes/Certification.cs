/*
 * Stores everything needed to generate one certification: sampling, room, channel, alarm and
 * output parameters, plus the location and group numbers it belongs to. Every setter follows the
 * same steps: it skips a value equal to the current one, stores the new value, then passes the
 * property name and the old and new values to OnPropertyChanged. OnPropertyChanged does not raise
 * the event itself. It hands PropertyChangedNotificationInterceptor.Intercept a callback to
 * onPropertyChangedHandler, so the event fires only when that callback is called.
 * CreateNewEmptyCertification builds a filled instance from the parameter classes' default
 * factories.
 */
namespace BrivaTia.v230.Concretes
{
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using v200.Concretes;

    /// <summary>
    /// This class holds all the parameters necessary to generate a certification. This includes things like sampling parameters,
    /// as well as locations and groups for the certification to appear.
    /// </summary>
    public class Certification : v200.Concretes.ICertification, INotifyPropertyChanged
    {
        #region Properties

        /// <summary>
        /// Backing fields start at their defaults (null references, 0 for the number). A plain new
        /// instance therefore has null collections and parameter objects until a setter or
        /// CreateNewEmptyCertification fills them.
        /// </summary>
        private string _id;
        /// <summary>
        /// The collection setters compare by reference. Adding or removing items on the same
        /// collection instance never passes through these setters and sends no PropertyChanged for
        /// locations or groups; only assigning a different collection does.
        /// </summary>
        private ObservableCollection<int> _locations;
        private ObservableCollection<int> _groups;
        private string _name;
        private AlarmParam _alarmParam;
        private RoomParam _roomParam;
        private SampleParam _sampleParam;
        private ChannelParam _channelParam;
        private InstrumentSettingsOutputParam _outputParam;
        private int _certificationNumber;
        private string _certificationType;
        private string _type;

        /// <inheritdoc cref="ICertification.id" />
        public string id
        {
            get => _id;
            set
            {
                // Two-argument string.Equals is ordinal and case-sensitive, and it treats two
                // nulls as equal. So "Name" to "name" notifies, while null to null returns here.
                if (string.Equals(_id, value))
                {
                    return;
                }

                // before and after are read through the getter around the assignment, so on a
                // first assignment they are null and then the new value, for example "A1".
                var before = id;
                _id = value;
                var after = id;
                OnPropertyChanged(nameof(id), before, after);
            }
        }

        /// <inheritdoc cref="ICertification.locations" />
        public ObservableCollection<int> locations
        {
            get => _locations;
            set
            {
                // Static object.Equals treats two nulls as equal and a null as never equal to a
                // value. Otherwise the type's own Equals decides, which for ObservableCollection
                // is reference identity.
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

        /// <inheritdoc cref="ICertification.groups" />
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

        /// <inheritdoc cref="ICertification.name" />
        public string name
        {
            get => _name;
            set
            {
                if (string.Equals(_name, value))
                {
                    return;
                }

                var before = name;
                _name = value;
                var after = name;
                OnPropertyChanged(nameof(name), before, after);
            }
        }

        /// <inheritdoc cref="ICertification.alarmParam" />
        public AlarmParam alarmParam
        {
            get => _alarmParam;
            set
            {
                // Parameter objects are compared with whatever Equals their class defines, so
                // whether an equal but distinct instance is skipped depends on that class.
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

        /// <inheritdoc cref="ICertification.roomParam" />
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

        /// <inheritdoc cref="ICertification.sampleParam" />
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

        /// <inheritdoc cref="ICertification.channelParam" />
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

        /// <inheritdoc cref="ICertification.outputParam" />
        public InstrumentSettingsOutputParam outputParam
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

        /// <inheritdoc cref="ICertification.certificationNumber" />
        public int certificationNumber
        {
            get => _certificationNumber;
            set
            {
                // Setting 0 on a new instance is a no-op, because the field already holds 0, so no
                // notification is sent.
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

        /// <inheritdoc cref="ICertification.certificationType" />
        public string certificationType
        {
            get => _certificationType;
            set
            {
                if (string.Equals(_certificationType, value))
                {
                    return;
                }

                var before = certificationType;
                _certificationType = value;
                var after = certificationType;
                OnPropertyChanged(nameof(certificationType), before, after);
            }
        }

        /// <inheritdoc cref="ICertification.type" />
        public string type
        {
            get => _type;
            set
            {
                if (string.Equals(_type, value))
                {
                    return;
                }

                var before = type;
                _type = value;
                var after = type;
                OnPropertyChanged(nameof(type), before, after);
            }
        }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Used to create a new empty Certification with just a name and the next available certification number.
        /// </summary>
        /// <param name="newName">Name of your new Certification</param>
        /// <param name="number">Number for the new Certification</param>
        /// <returns></returns>
        public static Certification CreateNewEmptyCertification(string newName, int number)
        {
            // The room defaults are built before the initializer because the same room object is
            // used twice: its roomType becomes certificationType, and the instance itself becomes
            // roomParam.
            var sampleParam = SampleParam.CreateDefault();
            var roomParam = RoomParam.CreateNewDefaultRoomParam();

            // The object initializer runs each public setter in the order listed, so every
            // assignment goes through the equality check and OnPropertyChanged. No handler can be
            // attached yet, so PropertyChanged is still null. Passing 0 as number leaves that
            // property unset and unreported, and id is never assigned, so it stays null.
            var certification = new Certification
            {
                name = newName,
                certificationNumber = number,
                certificationType = roomParam.roomType,
                channelParam = ChannelParam.CreateDefault(),
                outputParam = InstrumentSettingsOutputParam.CreateDefault(true, false, false, null),
                sampleParam = sampleParam,
                alarmParam = AlarmParam.CreateDefault(),
                roomParam = roomParam,
                locations = new ObservableCollection<int> {1},
                groups = new ObservableCollection<int> {0},
                type = "userGenerated"
            };

            // The result has exactly one location (1), one group (0) and type "userGenerated",
            // each collection being a new instance owned by this certification.
            return certification;
        }

        #endregion Methods

        #region Events

        /// <inheritdoc />
        public event PropertyChangedEventHandler PropertyChanged;

        #region OnPropertyChanged

        /// <summary>
        /// Raises the PropertyChanged event.
        /// </summary>
        /// <param name="propertyName"></param>
        protected void onPropertyChangedHandler(string propertyName)
        {
            // The null-conditional invoke does nothing when nobody has subscribed. Subscribers get
            // only the property name, not the before and after values.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Passes a property change through the notification interceptor, which raises PropertyChanged.
        /// </summary>
        protected void OnPropertyChanged(string propertyName, object before, object after)
        {
            // The lambda captures propertyName, so Intercept only has to call it to raise the
            // event. The before and after values go to Intercept alone.
            PropertyChangedNotificationInterceptor.Intercept(this, () => onPropertyChangedHandler(propertyName),
                propertyName, before, after);
        }

        #endregion OnPropertyChanged

        #endregion Events
    }
}
