/*
 * Models a user group and its tree of screen permissions as bindable objects. Each setter follows
 * the same compare, store and notify pattern and reports changes through
 * PropertyChangedNotificationInterceptor.Intercept. IsSystem is derived from the group number and
 * the type, so the setters of userGroupNumber and type also report IsSystem, ahead of their own
 * change. The four-argument CreateDefault builds a full permission tree with optional v2.3 audit
 * trail entries. The two-argument one builds on it and fixes the number, priority and v2.3 flag.
 * UserGroupPermission is the leaf: three nullable flags with the same change reporting.
 */
using Newtonsoft.Json;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace BrivaTia.v210.Concretes
{
    public class UserGroup : INotifyPropertyChanged
    {
        /// <summary>
        /// Group numbers 0 and 1 are reserved, and IsSystem reports true for either whatever the
        /// type.
        /// </summary>
        public const int AdministratorUserGroupNumber = 0;
        public const int UnassignedUserGroupNumber = 1;

        private object _id;
        private string _name;
        /// <summary>
        /// Defaults to 0, the administrator number, so a group built with the parameterless
        /// constructor reports IsSystem true until another number is assigned.
        /// </summary>
        private int _userGroupNumber;
        private int _priority;
        private ObservableCollection<int> _users;
        private ObservableCollection<string> _adGroups;
        private MainScreenPermissions _mainScreenPermissions;
        private DataRecordScreenPermissions _dataRecordScreenPermissions;
        private DataReportScreenPermissions _dataReportScreenPermissions;
        private SettingScreenPermissions _settingScreenPermissions;
        private string _type;

        public object id
        {
            get => _id;
            set
            {
                if (object.Equals(_id, value))
                    return;
                var before = id;
                _id = value;
                var after = id;
                OnPropertyChanged(nameof(id), before, after);
            }
        }

        public string name
        {
            get { return _name; }
            set
            {
                if (string.Equals(_name, value))
                    return;
                var before = name;
                _name = value;
                var after = name;
                OnPropertyChanged(nameof(name), before, after);
            }
        }

        public int userGroupNumber
        {
            get { return _userGroupNumber; }
            set
            {
                // This is a plain int comparison, so an unchanged number raises neither
                // notification below.
                if (_userGroupNumber == value)
                    return;

                var before = userGroupNumber;
                // IsSystem has no field or setter, so its change is reported here by reading it
                // before and after the store; for example, 5 to 0 with type "userGenerated" passes
                // false, then true.
                var beforeIsSystem = IsSystem;
                _userGroupNumber = value;
                var afterIsSystem = IsSystem;
                // Sent for every number change, even when IsSystem stays the same (5 to 6 passes
                // false and false), and always before the userGroupNumber notification.
                OnPropertyChanged(nameof(IsSystem), beforeIsSystem, afterIsSystem);

                var after = userGroupNumber;
                OnPropertyChanged(nameof(userGroupNumber), before, after);
            }
        }

        public int priority
        {
            get { return _priority; }
            set
            {
                if (_priority == value)
                    return;
                var before = priority;
                _priority = value;
                var after = priority;
                OnPropertyChanged(nameof(priority), before, after);
            }
        }

        public ObservableCollection<int> users
        {
            get { return _users; }
            set
            {
                // Reference comparison on the collection, so adding a user number to the existing
                // collection raises nothing here.
                if (object.Equals(_users, value))
                    return;
                var before = users;
                _users = value;
                var after = users;
                OnPropertyChanged(nameof(users), before, after);
            }
        }

        public ObservableCollection<string> adGroups
        {
            get { return _adGroups; }
            set
            {
                // As with users, only a new collection instance counts as a change.
                if (object.Equals(_adGroups, value))
                    return;
                var before = adGroups;
                _adGroups = value;
                var after = adGroups;
                OnPropertyChanged(nameof(adGroups), before, after);
            }
        }

        public MainScreenPermissions mainScreenPermissions
        {
            get { return _mainScreenPermissions; }
            set
            {
                // Permission containers are compared with object.Equals, so unless their type
                // overrides Equals only a different instance notifies; a flag changed on a
                // UserGroupPermission inside the tree reports from that permission object, not
                // from the group.
                if (object.Equals(_mainScreenPermissions, value))
                    return;
                var before = mainScreenPermissions;
                _mainScreenPermissions = value;
                var after = mainScreenPermissions;
                OnPropertyChanged(nameof(mainScreenPermissions), before, after);
            }
        }

        public DataRecordScreenPermissions dataRecordScreenPermissions
        {
            get { return _dataRecordScreenPermissions; }
            set
            {
                if (object.Equals(_dataRecordScreenPermissions, value))
                    return;
                var before = dataRecordScreenPermissions;
                _dataRecordScreenPermissions = value;
                var after = dataRecordScreenPermissions;
                OnPropertyChanged(nameof(dataRecordScreenPermissions), before, after);
            }
        }

        public DataReportScreenPermissions dataReportScreenPermissions
        {
            get { return _dataReportScreenPermissions; }
            set
            {
                if (object.Equals(_dataReportScreenPermissions, value))
                    return;
                var before = dataReportScreenPermissions;
                _dataReportScreenPermissions = value;
                var after = dataReportScreenPermissions;
                OnPropertyChanged(nameof(dataReportScreenPermissions), before, after);
            }
        }

        public SettingScreenPermissions settingScreenPermissions
        {
            get { return _settingScreenPermissions; }
            set
            {
                if (object.Equals(_settingScreenPermissions, value))
                    return;

                var before = settingScreenPermissions;
                _settingScreenPermissions = value;
                var after = settingScreenPermissions;
                OnPropertyChanged(nameof(settingScreenPermissions), before, after);
            }
        }

        public string type
        {
            get { return _type; }
            set
            {
                if (string.Equals(_type, value))
                    return;

                var before = type;
                // Same pattern as userGroupNumber: changing "userGenerated" to "system" on group 5
                // reports IsSystem false, then true, before the type notification.
                var beforeIsSystem = IsSystem;
                _type = value;
                var afterIsSystem = IsSystem;
                OnPropertyChanged(nameof(IsSystem), beforeIsSystem, afterIsSystem);

                var after = type;
                OnPropertyChanged(nameof(type), before, after);
            }
        }

        /// <summary>
        /// Derived, so it is left out of JSON and recomputed from userGroupNumber and type after
        /// loading.
        /// </summary>
        [JsonIgnoreAttribute]
        public bool IsSystem
        {
            // 0 is the value of AdministratorUserGroupNumber. Any type other than the exact string
            // "userGenerated" counts as system, so null or "UserGenerated" gives true.
            get => userGroupNumber == 0 || userGroupNumber == UnassignedUserGroupNumber
                || type != "userGenerated";
        }

        public UserGroup()
        {
            // Goes through the setter. With the default number 0, IsSystem is already true, so the
            // reported IsSystem values are true and true.
            this.type = "userGenerated";
        }

        public static UserGroup CreateDefault(string name, int userGroupNumber,
            int priority, bool includeVersion23Properties)
        {
            // The initializer runs after the constructor and assigns through the setters, so each
            // property reports its change; users and adGroups start as empty collections, not
            // null.
            var newUserGroup = new UserGroup
            {
                name = name,
                userGroupNumber = userGroupNumber,
                priority = priority,
                users = new ObservableCollection<int>(),
                adGroups = new ObservableCollection<string>()
            };

            // Each leaf here sets only the flag it uses to false: execute for actions, edit for
            // screens. The other two flags of that UserGroupPermission stay null.
            newUserGroup.mainScreenPermissions = new MainScreenPermissions
            {
                startStop = new UserGroupPermission { execute = false },
                dataRecordScreen = new UserGroupPermission { edit = false },
                dataReportScreen = new UserGroupPermission { edit = false },
                settingScreen = new UserGroupPermission { edit = false }
            };

            newUserGroup.dataRecordScreenPermissions = new DataRecordScreenPermissions
            {
                filterDataRecords = new UserGroupPermission { execute = false },
                deleteAllDataRecords = new UserGroupPermission { execute = false },
                addTag = new UserGroupPermission { execute = false },
                addReport = new UserGroupPermission { execute = false },
                exportDataRecords = ExportDataRecordsPermissions.CreateDefault(includeVersion23Properties)
            };

            newUserGroup.dataReportScreenPermissions = new DataReportScreenPermissions
            {
                filterDataReports = new UserGroupPermission { execute = false },
                filterAuditTrails = includeVersion23Properties ? new UserGroupPermission { execute = false } : null,
                setAuditTrailComments = includeVersion23Properties ? new UserGroupPermission { execute = false } : null,
                deleteAllDataReports = new UserGroupPermission { execute = false },
                deleteDataReport = new UserGroupPermission { execute = false },
                exportDataReports = ExportDataRecordsPermissions.CreateDefault(includeVersion23Properties),
                exportAuditTrails = new ExportAuditTrailsPermissions
                {
                    permission = new UserGroupPermission { execute = false },
                    usb = new UserGroupPermission { execute = false },
                    cifs = new UserGroupPermission { execute = false }
                }
            };

            newUserGroup.settingScreenPermissions = new SettingScreenPermissions
            {
                sampleParam = new SampleParamPermissions
                {
                    permission = new UserGroupPermission { edit = false },
                    locations = new UserGroupPermission { edit = false },
                    presets = new UserGroupPermission { edit = false },
                    samplePlans = new UserGroupPermission { edit = false },
                    certifications = new UserGroupPermission { edit = false }
                },
                users = new UserGroupPermission { edit = false },
                connectivity = new ConnectivityPermissions
                {
                    permission = new UserGroupPermission { edit = false },
                    adCifsThirdParty = new UserGroupPermission { edit = false },
                    ethernetWifi = new UserGroupPermission { edit = false }
                },
                instrument = new InstrumentPermissions
                {
                    permission = new UserGroupPermission { edit = false },
                    time = new UserGroupPermission { edit = false },
                    audioVisual = new UserGroupPermission { edit = false },
                    options = new UserGroupPermission { edit = false },
                    output = new UserGroupPermission { edit = false },
                    configuration = new UserGroupPermission { execute = false },
                },
                service = new UserGroupPermission { edit = false }
            };

            // The constructor already stored "userGenerated", so this assignment meets the
            // equality check and raises nothing; another type has to be set afterwards, as the
            // overload below does.
            newUserGroup.type = "userGenerated";
            return newUserGroup;
        }

        /// <summary>
        /// The group with every permission denied that stands for a user without an assigned
        /// group (number UnassignedUserGroupNumber, v2.3 properties included). A held group is one
        /// the instrument keeps (system type); otherwise it is user generated.
        /// </summary>
        public static UserGroup CreateDefault(string name, bool hold)
        {
            // Trace: CreateDefault("X", true) gives number 1, priority 0 and the v2.3 entries,
            // then type "system"; with hold false the type stays "userGenerated". IsSystem is true
            // both ways because the number is 1.
            var userGroup = CreateDefault(name, UnassignedUserGroupNumber, 0, true);
            if (hold)
            {
                // Goes through the type setter, which reports IsSystem (true and true here) and
                // then the type change.
                userGroup.type = "system";
            }
            return userGroup;
        }

        /// <summary>
        /// As in User, the delegate field is kept out of binary serialization.
        /// </summary>
        [field: NonSerializedAttribute()]
        public event PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged(string propertyName)
        {
            // The local copy keeps a handler removed between the check and the call from leaving a
            // null to invoke.
            PropertyChangedEventHandler handler = this.PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// The event is raised only by the action built here, and that action is handed to
        /// Intercept rather than run directly.
        /// </summary>
        protected void OnPropertyChanged(string propertyName, object before, object after)
        {
            var action = new Action(() => OnPropertyChanged(propertyName));
            PropertyChangedNotificationInterceptor.Intercept(this, action, propertyName, before, after);
        }
    }

    /// <summary>
    /// Leaf permission with three independent tri-state flags; null means not set, as the factories
    /// leave two of the three.
    /// </summary>
    public class UserGroupPermission : INotifyPropertyChanged
    {
        private bool? _read;
        private bool? _edit;
        private bool? _execute;

        public bool? read
        {
            get { return _read; }
            set
            {
                // bool.Equals here compares the boxed nullables, so null over null is a no-op
                // while null over false is a change and notifies.
                if (bool.Equals(_read, value))
                    return;
                var before = read;
                _read = value;
                var after = read;
                OnPropertyChanged(nameof(read), before, after);
            }
        }
        public bool? edit
        {
            get { return _edit; }
            set
            {
                if (bool.Equals(_edit, value))
                    return;
                var before = edit;
                _edit = value;
                var after = edit;
                OnPropertyChanged(nameof(edit), before, after);
            }
        }
        public bool? execute
        {
            get { return _execute; }
            set
            {
                if (bool.Equals(_execute, value))
                    return;
                var before = execute;
                _execute = value;
                var after = execute;
                OnPropertyChanged(nameof(execute), before, after);
            }
        }

        [field: NonSerializedAttribute()]
        public event PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = this.PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Same interceptor hand-off as the group and user, so leaf flag changes follow the same
        /// notification path.
        /// </summary>
        protected void OnPropertyChanged(string propertyName, object before, object after)
        {
            var action = new Action(() => OnPropertyChanged(propertyName));
            PropertyChangedNotificationInterceptor.Intercept(this, action, propertyName, before, after);
        }
    }
}
