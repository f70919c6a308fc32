/*
 * Models a user account with change notification: credentials, level, name, email, allowed
 * location and recipe numbers, and a set of access permissions derived from the level. The
 * constructor assigns its arguments through the property setters and then calls SetPermissions,
 * which rebuilds every permission entry from level. Create and CreateArray convert arbitrary
 * objects by round-tripping them through JSON with Newtonsoft.Json. Each setter ignores unchanged
 * values. Otherwise it gives the property name with the old and new values to
 * PropertyChangedNotificationInterceptor.Intercept, together with a callback that raises
 * PropertyChanged.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using BrivaTia.Helper;
using System.Collections.ObjectModel;
using System.Runtime.CompilerServices;

namespace BrivaTia.v200.Concretes
{
    public class User : IUser, INotifyPropertyChanged
    {
        /// <summary>
        /// The input is serialized to JSON and read back as a User, so any object, anonymous type
        /// or JSON token whose member names match User's can be converted. User's only constructor
        /// takes parameters, so Newtonsoft.Json calls it with the matching JSON values, and
        /// SetPermissions runs as part of the conversion.
        /// </summary>
        static public User Create(object data)
        {
            return JsonConvert.DeserializeObject<User>(JsonConvert.SerializeObject(data));
        }


        /// <summary>
        /// Every parameter is optional. With no arguments you get a level-3 admin with no username,
        /// empty first and last names, no locations, recipes 1 to 100 and type "userGenerated".
        /// </summary>
        public User(string username = null, string password = null, string salt = null, int level = 3, string email = null,
                        object id = null, int? userNumber = null, string firstName = "", string lastName = "",
                        IEnumerable<int> locations = null, IEnumerable<int> recipes = null, Permissions permissions = null,
                        string type = "userGenerated")
        {
            // Each assignment goes through a setter, so Intercept is called for every value that
            // differs from the field's default, for example level 3 against 0, before any
            // subscriber can be attached.
            this.level = level;
            // admin is derived only here. Later changes to level do not update it.
            this.admin = level == 3;
            this.username = username;
            this.userNumber = userNumber;
            this.salt = salt;
            this.password = password;
            this.name = new Name() { first = firstName, last = lastName };
            this.email = email;
            // The given sequence is copied into a new collection, so later changes to the caller's
            // sequence are not seen here.
            this.locations = locations == null ? new ObservableCollection<int>() : new ObservableCollection<int>(locations);
            // Enumerable.Range(0, 100) yields 0 to 99, and adding 1 gives recipe numbers 1 to 100.
            // An explicitly empty sequence still gives an empty list, because only null triggers
            // the default.
            this.recipes = recipes == null ? new ObservableCollection<int>(Enumerable.Range(0, 100).Select(x => x + 1)) : new ObservableCollection<int>(recipes);
            this.permissions = permissions ?? new Permissions();
            // The parameter default covers an omitted argument, and ?? covers an explicit null.
            this.type = type ?? "userGenerated";
            // This must come after level and permissions are assigned, because it reads the first
            // and mutates the second.
            SetPermissions();
        }

        /// <summary>
        /// Every entry is first replaced by a new object, so flags granted under an earlier level
        /// do not survive a later call. permissions must be non-null, or the first assignment
        /// throws NullReferenceException. These changes modify objects inside permissions, so they
        /// raise no PropertyChanged.
        /// </summary>
        public void SetPermissions()
        {
            permissions.authentication = new PermissionEx();
            permissions.calibration = new Permission();
            permissions.command = new PermissionEx();
            permissions.dataRecord = new Permission();
            permissions.dataReport = new Permission();
            permissions.importExport = new Permission();
            permissions.instrument = new Permission();
            permissions.location = new Permission();
            permissions.realTimeData = new PermissionEx();
            permissions.recipe = new Permission();
            permissions.screen = new Permission();
            permissions.setting = new Permission();
            permissions.status = new PermissionEx();
            permissions.user = new Permission();


            // There is no default branch. A level outside 0 to 3 leaves all fourteen entries as
            // freshly created objects with no flags set by this method.
            switch (level)
            {
                // Level 0 gets only the four execute entries: authentication, command,
                // realTimeData and status.
                case 0:
                    permissions.authentication.execute = true;
                    permissions.command.execute = true;
                    permissions.realTimeData.execute = true;
                    permissions.status.execute = true;
                    break;
                // Level 1 adds read access to every read/write entry except dataReport and user.
                case 1:
                    permissions.authentication.execute = true;
                    permissions.calibration.read = true;
                    permissions.command.execute = true;
                    permissions.dataRecord.read = true;
                    permissions.importExport.read = true;
                    permissions.instrument.read = true;
                    permissions.location.read = true;
                    permissions.realTimeData.execute = true;
                    permissions.recipe.read = true;
                    permissions.screen.read = true;
                    permissions.setting.read = true;
                    permissions.status.execute = true;
                    break;
                // Level 2 gets read, write, modify and remove on every entry except user, plus all
                // four execute entries.
                case 2:
                    permissions.authentication.execute = true;
                    permissions.calibration.read = true;
                    permissions.calibration.write = true;
                    permissions.calibration.modify = true;
                    permissions.calibration.remove = true;
                    permissions.command.execute = true;
                    permissions.dataRecord.read = true;
                    permissions.dataRecord.write = true;
                    permissions.dataRecord.modify = true;
                    permissions.dataRecord.remove = true;
                    permissions.dataReport.read = true;
                    permissions.dataReport.write = true;
                    permissions.dataReport.modify = true;
                    permissions.dataReport.remove = true;
                    permissions.importExport.read = true;
                    permissions.importExport.write = true;
                    permissions.importExport.modify = true;
                    permissions.importExport.remove = true;
                    permissions.instrument.read = true;
                    permissions.instrument.write = true;
                    permissions.instrument.modify = true;
                    permissions.instrument.remove = true;
                    permissions.location.read = true;
                    permissions.location.write = true;
                    permissions.location.modify = true;
                    permissions.location.remove = true;
                    permissions.realTimeData.execute = true;
                    permissions.recipe.read = true;
                    permissions.recipe.write = true;
                    permissions.recipe.modify = true;
                    permissions.recipe.remove = true;
                    permissions.screen.read = true;
                    permissions.screen.write = true;
                    permissions.screen.modify = true;
                    permissions.screen.remove = true;
                    permissions.setting.read = true;
                    permissions.setting.write = true;
                    permissions.setting.modify = true;
                    permissions.setting.remove = true;
                    permissions.status.execute = true;
                    break;
                // Level 3 matches level 2 and adds full rights on user, the only level that can
                // manage users.
                case 3:
                    permissions.authentication.execute = true;
                    permissions.calibration.read = true;
                    permissions.calibration.write = true;
                    permissions.calibration.modify = true;
                    permissions.calibration.remove = true;
                    permissions.command.execute = true;
                    permissions.dataRecord.read = true;
                    permissions.dataRecord.write = true;
                    permissions.dataRecord.modify = true;
                    permissions.dataRecord.remove = true;
                    permissions.dataReport.read = true;
                    permissions.dataReport.write = true;
                    permissions.dataReport.modify = true;
                    permissions.dataReport.remove = true;
                    permissions.importExport.read = true;
                    permissions.importExport.write = true;
                    permissions.importExport.modify = true;
                    permissions.importExport.remove = true;
                    permissions.instrument.read = true;
                    permissions.instrument.write = true;
                    permissions.instrument.modify = true;
                    permissions.instrument.remove = true;
                    permissions.location.read = true;
                    permissions.location.write = true;
                    permissions.location.modify = true;
                    permissions.location.remove = true;
                    permissions.realTimeData.execute = true;
                    permissions.recipe.read = true;
                    permissions.recipe.write = true;
                    permissions.recipe.modify = true;
                    permissions.recipe.remove = true;
                    permissions.screen.read = true;
                    permissions.screen.write = true;
                    permissions.screen.modify = true;
                    permissions.screen.remove = true;
                    permissions.setting.read = true;
                    permissions.setting.write = true;
                    permissions.setting.modify = true;
                    permissions.setting.remove = true;
                    permissions.status.execute = true;
                    permissions.user.read = true;
                    permissions.user.write = true;
                    permissions.user.modify = true;
                    permissions.user.remove = true;
                    break;
            }

        }

        /// <summary>
        /// The same JSON round trip, applied to an array or list, so each element goes through the
        /// constructor and SetPermissions separately.
        /// </summary>
        static public User[] CreateArray(object data)
        {
            return JsonConvert.DeserializeObject<User[]>(JsonConvert.SerializeObject(data));
        }

        #region Properties

        private object _id;
        public object id
        {
            get => _id;
            set
            {
                // The static object.Equals compares through the virtual Equals, so two separately
                // boxed ids such as 5 and 5 count as unchanged.
                if (Equals(this._id, value)) { return; }

                var before = this.id;
                this._id = value;
                var after = this.id;

                OnPropertyChanged(nameof(id), before, after);
            }
        }

        private bool _admin;
        public bool admin
        {
            get => _admin;
            set
            {
                if (this._admin == value) { return; }

                var before = this.admin;
                this._admin = value;
                var after = this.admin;

                OnPropertyChanged(nameof(admin), before, after);
            }
        }


        private string _username;
        public string username
        {
            get => _username;
            set
            {
                if (string.Equals(this._username, value, StringComparison.Ordinal)) { return; }

                var before = this.username;
                this._username = value;
                var after = this.username;

                OnPropertyChanged(nameof(username), before, after);
            }
        }

        private int? _userNumber;
        public int? userNumber
        {
            get => _userNumber;
            set
            {
                if (Nullable.Equals(this._userNumber, value)) { return; }

                var before = this.userNumber;
                this._userNumber = value;
                var after = this.userNumber;

                OnPropertyChanged(nameof(userNumber), before, after);
            }
        }

        private string _salt;

        /// <summary>
        /// The setter still passes the real old and new values to OnPropertyChanged, just like the
        /// unmarked properties.
        /// </summary>
        [AuditLogging(OmitChangedValues = true)]
        public string salt
        {
            get => _salt;
            set
            {
                if (string.Equals(this._salt, value, StringComparison.Ordinal)) { return; }

                var before = this.salt;
                this._salt = value;
                var after = this.salt;

                OnPropertyChanged(nameof(salt), before, after);
            }
        }

        private string _password;

        [AuditLogging(OmitChangedValues = true)]
        public string password
        {
            get => _password;
            set
            {
                if (string.Equals(this._password, value, StringComparison.Ordinal)) { return; }

                var before = this.password;
                this._password = value;
                var after = this.password;

                OnPropertyChanged(nameof(password), before, after);
            }
        }

        private int _level;
        /// <summary>
        /// Changing level does not recompute admin or permissions. Call SetPermissions afterwards
        /// to bring the access flags in line, although admin still keeps its old value.
        /// </summary>
        public int level
        {
            get => _level;
            set
            {
                if (this._level == value) { return; }

                var before = this.level;
                this._level = value;
                var after = this.level;

                OnPropertyChanged(nameof(level), before, after);
            }
        }

        private Name _name;
        public Name name
        {
            get => _name;
            set
            {
                if (Equals(this._name, value)) { return; }

                var before = this.name;
                this._name = value;
                var after = this.name;

                OnPropertyChanged(nameof(name), before, after);
            }
        }

        private object _email;
        /// <summary>
        /// Typed as object. The constructor stores a string here, but any value is accepted.
        /// </summary>
        public object email
        {
            get => _email;
            set
            {
                if (Equals(this._email, value)) { return; }

                var before = this.email;
                this._email = value;
                var after = this.email;

                OnPropertyChanged(nameof(email), before, after);
            }
        }

        private ObservableCollection<int> _recipes;
        /// <summary>
        /// The setter notifies only when the whole collection is replaced. Adding or removing
        /// numbers raises the collection's own CollectionChanged, not PropertyChanged.
        /// </summary>
        public ObservableCollection<int> recipes
        {
            get => _recipes;
            set
            {
                if (Equals(this._recipes, value)) { return; }

                var before = this.recipes;
                this._recipes = value;
                var after = this.recipes;

                OnPropertyChanged(nameof(recipes), before, after);
            }
        }

        private ObservableCollection<int> _locations;
        public ObservableCollection<int> locations
        {
            get => _locations;
            set
            {
                if (Equals(this._locations, value)) { return; }

                var before = this.locations;
                this._locations = value;
                var after = this.locations;

                OnPropertyChanged(nameof(locations), before, after);
            }
        }

        private Permissions _permissions;
        /// <summary>
        /// Replacing the object notifies. Changes made inside it, including those from
        /// SetPermissions, do not.
        /// </summary>
        public Permissions permissions
        {
            get => _permissions;
            set
            {
                if (Equals(this._permissions, value)) { return; }

                var before = this.permissions;
                this._permissions = value;
                var after = this.permissions;

                OnPropertyChanged(nameof(permissions), before, after);
            }
        }

        private string _type;
        public string type
        {
            get => _type;
            set
            {
                if (string.Equals(this._type, value, StringComparison.Ordinal)) { return; }

                var before = this.type;
                this._type = value;
                var after = this.type;

                OnPropertyChanged(nameof(type), before, after);
            }
        }

        private string _accountType;
        /// <summary>
        /// The constructor never sets this, so it stays null until assigned, for example by JSON
        /// deserialization.
        /// </summary>
        public string accountType
        {
            get => _accountType;
            set
            {
                if (string.Equals(this._accountType, value, StringComparison.Ordinal)) { return; }

                var before = this.accountType;
                this._accountType = value;
                var after = this.accountType;

                OnPropertyChanged(nameof(accountType), before, after);
            }
        }

        #endregion

        #region INotifyPropertyChanged

        // Declaring the event
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        // Creating the method to raise that event.
        protected void NotifyPropertyChanged(string propertyName)
        {
            // Taking a local copy means an unsubscribe on another thread between the check and the
            // call cannot cause a null dereference.
            PropertyChangedEventHandler handler = PropertyChanged;
            handler?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        protected void OnPropertyChanged(string propertyName, object before, object after)
        {
            void HandleOnPropertyChanged()
            {
                NotifyPropertyChanged(propertyName);
            }
            // PropertyChanged is raised only if Intercept calls HandleOnPropertyChanged.
            PropertyChangedNotificationInterceptor.Intercept(this, HandleOnPropertyChanged, propertyName, before, after);
        }

        #endregion
    }
}
