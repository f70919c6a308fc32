/*
 * Models an account as a change-notifying object whose constructor fills in defaults and whose
 * level drives a fixed permission table. The constructor assigns every property through its
 * setter, derives admin from level, then calls SetPermisons, which rebuilds all permission entries
 * and grants rights for levels 0 to 3. Create and CreateArray build users from arbitrary objects
 * by round-tripping them through Newtonsoft.Json. Each setter skips unchanged values and otherwise
 * raises PropertyChanged, so bound views see only real changes.
 */
using Newtonsoft.Json;
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Linq;
using BrivaTia.v101.Concretes;

namespace BrivaTia.v101.Concretes
{
    public class User : INotifyPropertyChanged
    {
        /// <summary>
        /// Compared with object.Equals, so two boxed ints with the same value count as unchanged,
        /// while a boxed int and a boxed long holding the same number do not.
        /// </summary>
        private object _idBacking;
        public object id
        {
            get { return this._idBacking; }
            set
            {
                if (object.Equals(this._idBacking, value))
                    return;

                this._idBacking = value;
                this.OnPropertyChanged(PropertyChangeArgs.id);
            }
        }

        /// <summary>
        /// Only the constructor derives this from level; the level setter does not recompute it, so
        /// changing level later leaves admin as it was.
        /// </summary>
        private bool _adminBacking;
        public bool admin
        {
            get { return this._adminBacking; }
            set
            {
                if (this._adminBacking == value)
                    return;

                this._adminBacking = value;
                this.OnPropertyChanged(PropertyChangeArgs.admin);
            }
        }

        private string _usernameBacking;
        public string username
        {
            get { return this._usernameBacking; }
            set
            {
                // Ordinal comparison, as in the other string setters: case differences count as
                // changes.
                if (string.Equals(this._usernameBacking, value, StringComparison.Ordinal))
                    return;

                this._usernameBacking = value;
                this.OnPropertyChanged(PropertyChangeArgs.username);
            }
        }

        private int? _userNumberBacking;
        public int? userNumber
        {
            get { return this._userNumberBacking; }
            set
            {
                // Nullable.Equals makes null to null a no-op and null to a number a change.
                if (Nullable.Equals(this._userNumberBacking, value))
                    return;

                this._userNumberBacking = value;
                this.OnPropertyChanged(PropertyChangeArgs.userNumber);
            }
        }

        private string _saltBacking;
        public string salt
        {
            get { return this._saltBacking; }
            set
            {
                if (string.Equals(this._saltBacking, value, StringComparison.Ordinal))
                    return;

                this._saltBacking = value;
                this.OnPropertyChanged(PropertyChangeArgs.salt);
            }
        }

        private string _passwordBacking;
        public string password
        {
            get { return this._passwordBacking; }
            set
            {
                if (string.Equals(this._passwordBacking, value, StringComparison.Ordinal))
                    return;

                this._passwordBacking = value;
                this.OnPropertyChanged(PropertyChangeArgs.password);
            }
        }

        /// <summary>
        /// Held as object, but the constructor and SetPermisons act on it only when it holds a
        /// boxed int; any other boxed type, or null, grants no rights.
        /// </summary>
        private object _levelBacking;
        public object level
        {
            get { return this._levelBacking; }
            set
            {
                if (object.Equals(this._levelBacking, value))
                    return;

                this._levelBacking = value;
                this.OnPropertyChanged(PropertyChangeArgs.level);
            }
        }

        private Name _nameBacking;
        public Name name
        {
            get { return this._nameBacking; }
            set
            {
                // object.Equals here means a new Name with the same parts skips notification only
                // if Name supplies its own Equals.
                if (object.Equals(this._nameBacking, value))
                    return;

                this._nameBacking = value;
                this.OnPropertyChanged(PropertyChangeArgs.name);
            }
        }

        private object _emailBacking;
        public object email
        {
            get { return this._emailBacking; }
            set
            {
                if (object.Equals(this._emailBacking, value))
                    return;

                this._emailBacking = value;
                this.OnPropertyChanged(PropertyChangeArgs.email);
            }
        }

        private List<int> _recipesBacking;
        public List<int> recipes
        {
            get { return this._recipesBacking; }
            set
            {
                // List<int> keeps reference equality, so assigning a different list always
                // notifies even with equal contents, while Add or Remove on the current list
                // raises nothing.
                if (object.Equals(this._recipesBacking, value))
                    return;

                this._recipesBacking = value;
                this.OnPropertyChanged(PropertyChangeArgs.recipes);
            }
        }

        private List<int> _locationsBacking;
        public List<int> locations
        {
            get { return this._locationsBacking; }
            set
            {
                if (object.Equals(this._locationsBacking, value))
                    return;

                this._locationsBacking = value;
                this.OnPropertyChanged(PropertyChangeArgs.locations);
            }
        }

        private Permissions _permissionsBacking;
        public Permissions permissions
        {
            get { return this._permissionsBacking; }
            set
            {
                // The constructor stores a caller's instance as is, and SetPermisons then replaces
                // its entries, so a Permissions object passed in is changed as well.
                if (object.Equals(this._permissionsBacking, value))
                    return;

                this._permissionsBacking = value;
                this.OnPropertyChanged(PropertyChangeArgs.permissions);
            }
        }

        private string _typeBacking;
        public string type
        {
            get { return this._typeBacking; }
            set
            {
                if (string.Equals(this._typeBacking, value, StringComparison.Ordinal))
                    return;

                this._typeBacking = value;
                this.OnPropertyChanged(PropertyChangeArgs.type);
            }
        }

        private string _accountTypeBacking;
        public string accountType
        {
            get { return this._accountTypeBacking; }
            set
            {
                if (string.Equals(this._accountTypeBacking, value, StringComparison.Ordinal))
                    return;

                this._accountTypeBacking = value;
                this.OnPropertyChanged(PropertyChangeArgs.accountType);
            }
        }

        /// <summary>
        /// The field: target attaches NonSerialized to the event's delegate field, keeping
        /// subscribers out of serialized output.
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(PropertyChangedEventArgs eventArgs)
        {
            // Reading the event into a local first means a handler removed between the check and
            // the call cannot cause a null invocation.
            var changedEvent = this.PropertyChanged;
            if (changedEvent == null)
                return;

            changedEvent(this, eventArgs);
        }


        /// <summary>
        /// Serializes any object to JSON and reads it back as a User, so anonymous objects or
        /// parsed JSON with matching member names map across; a null input comes back as null.
        /// </summary>
        public static Concretes.User Create(object data)
        {
            return JsonConvert.DeserializeObject<Concretes.User>(JsonConvert.SerializeObject(data));
        }
        /// <summary>
        /// Defaults are level 3, empty first and last names, no locations, recipe ids 1 to 100, a
        /// new Permissions and type "userGenerated". The setters raise no events during
        /// construction because no handler can be attached yet.
        /// </summary>
        public User(
            string username = null,
            string password = null,
            string salt = null,
            int level = 3,
            string email = null,
            object id = null,
            int? userNumber = null,
            string firstName = "",
            string lastName = "",
            IEnumerable<int> locations = null,
            IEnumerable<int> recipes = null,
            Permissions permissions = null,
            string type = "userGenerated"
            )
        {
            // Level must be assigned before the next line reads it back. The parameter is an int,
            // so the boxed value here is always an int and admin becomes true only for 3; level 2,
            // for example, gives false.
            this.level = level;
            this.admin = ((this.level as int?).GetValueOrDefault() == 3);
            this.username = username;
            this.userNumber = userNumber;
            this.salt = salt;
            this.password = password;
            // Name is always a new object, and its parts default to empty strings rather than
            // null.
            this.name = new Name
            {
                first = firstName,
                last = lastName,
            };
            this.email = email;
            // ToList builds a separate list, so later changes to the caller's sequence do not
            // reach this user.
            this.locations = locations == null
                ? new List<int>()
                : locations.ToList();
            // Range(0, 100) yields 0 through 99, and adding 1 turns that into the hundred ids 1
            // through 100.
            this.recipes = recipes == null
                ? Enumerable
                    .Range(0, 100)
                    .Select(x => x + 1)
                    .ToList()
                : recipes.ToList();
            this.permissions = permissions == null
                ? new Permissions()
                : permissions;
            // An explicit null argument overrides the parameter default, so it is mapped back to
            // "userGenerated" here.
            this.type = type == null
                ? "userGenerated"
                : type;

            // Runs last because it needs permissions to be non-null and level to be set.
            this.SetPermisons();
        }

        /// <summary>
        /// Rebuilds all fourteen entries before granting rights, so rights from an earlier level
        /// never linger when this is called again after level changes. The entries that take
        /// execute are PermissionEx; the rest take read, write, modify and remove.
        /// </summary>
        public void SetPermisons()
        {
            this.permissions.authentication = new PermissionEx();
            this.permissions.calibration = new Permission();
            this.permissions.command = new PermissionEx();
            this.permissions.dataRecord = new Permission();
            this.permissions.dataReport = new Permission();
            this.permissions.importExport = new Permission();
            this.permissions.instrument = new Permission();
            this.permissions.location = new Permission();
            this.permissions.realTimeData = new PermissionEx();
            this.permissions.recipe = new Permission();
            this.permissions.screen = new Permission();
            this.permissions.setting = new Permission();
            this.permissions.status = new PermissionEx();
            this.permissions.user = new Permission();
            // Non-int levels, including null, leave every entry as just created, with nothing set
            // to true here.
            if (!(this.level is int levelValue))
                return;

            switch (levelValue)
            {
                // Level 0 grants only execute on authentication, command, realTimeData and status.
                case 0:
                    this.permissions.authentication.execute = true;
                    this.permissions.command.execute = true;
                    this.permissions.realTimeData.execute = true;
                    this.permissions.status.execute = true;
                    break;
                // Level 1 grants the same four execute rights plus read on calibration,
                // dataRecord, importExport, instrument, location, recipe, screen and setting;
                // dataReport and user get nothing.
                case 1:
                    this.permissions.authentication.execute = true;
                    this.permissions.calibration.read = true;
                    this.permissions.command.execute = true;
                    this.permissions.dataRecord.read = true;
                    this.permissions.importExport.read = true;
                    this.permissions.instrument.read = true;
                    this.permissions.location.read = true;
                    this.permissions.realTimeData.execute = true;
                    this.permissions.recipe.read = true;
                    this.permissions.screen.read = true;
                    this.permissions.setting.read = true;
                    this.permissions.status.execute = true;
                    break;
                // Level 2 grants the four execute rights plus read, write, modify and remove on
                // every Permission entry except user.
                case 2:
                    this.permissions.authentication.execute = true;
                    this.permissions.calibration.read = true;
                    this.permissions.calibration.write = true;
                    this.permissions.calibration.modify = true;
                    this.permissions.calibration.remove = true;
                    this.permissions.command.execute = true;
                    this.permissions.dataRecord.read = true;
                    this.permissions.dataRecord.write = true;
                    this.permissions.dataRecord.modify = true;
                    this.permissions.dataRecord.remove = true;
                    this.permissions.dataReport.read = true;
                    this.permissions.dataReport.write = true;
                    this.permissions.dataReport.modify = true;
                    this.permissions.dataReport.remove = true;
                    this.permissions.importExport.read = true;
                    this.permissions.importExport.write = true;
                    this.permissions.importExport.modify = true;
                    this.permissions.importExport.remove = true;
                    this.permissions.instrument.read = true;
                    this.permissions.instrument.write = true;
                    this.permissions.instrument.modify = true;
                    this.permissions.instrument.remove = true;
                    this.permissions.location.read = true;
                    this.permissions.location.write = true;
                    this.permissions.location.modify = true;
                    this.permissions.location.remove = true;
                    this.permissions.realTimeData.execute = true;
                    this.permissions.recipe.read = true;
                    this.permissions.recipe.write = true;
                    this.permissions.recipe.modify = true;
                    this.permissions.recipe.remove = true;
                    this.permissions.screen.read = true;
                    this.permissions.screen.write = true;
                    this.permissions.screen.modify = true;
                    this.permissions.screen.remove = true;
                    this.permissions.setting.read = true;
                    this.permissions.setting.write = true;
                    this.permissions.setting.modify = true;
                    this.permissions.setting.remove = true;
                    this.permissions.status.execute = true;
                    break;
                // Level 3 is the constructor default and the only level the constructor marks
                // admin; it grants everything level 2 does plus full rights on user.
                case 3:
                    this.permissions.authentication.execute = true;
                    this.permissions.calibration.read = true;
                    this.permissions.calibration.write = true;
                    this.permissions.calibration.modify = true;
                    this.permissions.calibration.remove = true;
                    this.permissions.command.execute = true;
                    this.permissions.dataRecord.read = true;
                    this.permissions.dataRecord.write = true;
                    this.permissions.dataRecord.modify = true;
                    this.permissions.dataRecord.remove = true;
                    this.permissions.dataReport.read = true;
                    this.permissions.dataReport.write = true;
                    this.permissions.dataReport.modify = true;
                    this.permissions.dataReport.remove = true;
                    this.permissions.importExport.read = true;
                    this.permissions.importExport.write = true;
                    this.permissions.importExport.modify = true;
                    this.permissions.importExport.remove = true;
                    this.permissions.instrument.read = true;
                    this.permissions.instrument.write = true;
                    this.permissions.instrument.modify = true;
                    this.permissions.instrument.remove = true;
                    this.permissions.location.read = true;
                    this.permissions.location.write = true;
                    this.permissions.location.modify = true;
                    this.permissions.location.remove = true;
                    this.permissions.realTimeData.execute = true;
                    this.permissions.recipe.read = true;
                    this.permissions.recipe.write = true;
                    this.permissions.recipe.modify = true;
                    this.permissions.recipe.remove = true;
                    this.permissions.screen.read = true;
                    this.permissions.screen.write = true;
                    this.permissions.screen.modify = true;
                    this.permissions.screen.remove = true;
                    this.permissions.setting.read = true;
                    this.permissions.setting.write = true;
                    this.permissions.setting.modify = true;
                    this.permissions.setting.remove = true;
                    this.permissions.status.execute = true;
                    this.permissions.user.read = true;
                    this.permissions.user.write = true;
                    this.permissions.user.modify = true;
                    this.permissions.user.remove = true;
                    break;
                // Any other int, for example 4 or -1, grants nothing, leaving every entry as just
                // rebuilt.
                default:
                    break;
            }
        }


        public static Concretes.User[] CreateArray(object data)
        {
            // Same JSON round trip as Create, but into an array, so a list or array of user-shaped
            // objects yields one User per element.
            return JsonConvert.DeserializeObject<Concretes.User[]>(JsonConvert.SerializeObject(data));
        }
    }
}
