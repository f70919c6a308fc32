/*
 * Holds one user account as a bindable model. Every property setter compares the new value with
 * the stored one and returns early when they are equal. Otherwise it stores the value and passes
 * the property name, old value and new value to PropertyChangedNotificationInterceptor.Intercept,
 * together with an action that raises PropertyChanged. The PasswordInvalid class beside it carries
 * a retry count and an optional lock time, and the user holds it by reference in passwordInvalid.
 */
using Newtonsoft.Json;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using BrivaTia.v200.Concretes;

namespace BrivaTia.v210.Concretes
{
    public class User : BrivaTia.Helper.IUser, INotifyPropertyChanged
    {
       
        /// <summary>
        /// Backing fields. Only the setters below write them, so every change passes through the
        /// equality check and then the interceptor.
        /// </summary>
        private object _id;
        private int? _userNumber;
        private string _username;
        private string _salt;
        private string _password;
        private BrivaTia.v200.Concretes.Name _name;
        private ObservableCollection<int> _userGroup;
        private DateTime? _lastLogin;
        private PasswordInvalid _passwordInvalid;
        private string _type;
        private string _accountType;

        public object id
        {
            get { return _id; }
            set
            {
                // object.Equals treats two nulls as equal and otherwise calls the stored value's
                // Equals, so assigning a boxed 5 over a boxed 5 raises nothing.
                if (object.Equals(_id, value))
                    return;
                // before and after are read through the getter, so they equal the field's old and
                // new values and are handed on as object.
                var before = id;
                _id = value;
                var after = id;
                OnPropertyChanged(nameof(id), before, after);
            }
        }

        public int? userNumber
        {
            get { return _userNumber; }
            set
            {
                // int.Equals here resolves to the static object.Equals on the boxed nullables, so
                // null over null is a no-op while null over 0 counts as a change.
                if (int.Equals(_userNumber, value))
                    return;
                var before = userNumber;
                _userNumber = value;
                var after = userNumber;
                OnPropertyChanged(nameof(userNumber), before, after);
            }
        }

        public string username
        {
            get { return _username; }
            set
            {
                // string.Equals is ordinal and case sensitive, so changing "Admin" to "admin"
                // notifies, while null over null does not.
                if (string.Equals(_username, value))
                    return;
                var before = username;
                _username = value;
                var after = username;
                OnPropertyChanged(nameof(username), before, after);
            }
        }

        [AuditLogging(OmitChangedValues = true)]
        public string salt
        {
            get { return _salt; }
            set
            {
                if (string.Equals(_salt, value))
                    return;
                var before = salt;
                _salt = value;
                var after = salt;
                OnPropertyChanged(nameof(salt), before, after);
            }
        }

        [AuditLogging(OmitChangedValues = true)]
        public string password
        {
            get { return _password; }
            set
            {
                if (string.Equals(_password, value))
                    return;
                var before = password;
                _password = value;
                var after = password;
                OnPropertyChanged(nameof(password), before, after);
            }
        }

        public BrivaTia.v200.Concretes.Name name
        {
            get { return _name; }
            set
            {
                if (object.Equals(_name, value))
                    return;
                var before = name;
                _name = value;
                var after = name;
                OnPropertyChanged(nameof(name), before, after);
            }
        }

        /// <summary>
        /// Equality on the collection is by reference, so adding or removing group numbers in place
        /// raises no userGroup notification; only assigning a different collection instance does.
        /// </summary>
        public ObservableCollection<int> userGroup
        {
            get { return _userGroup; }
            set
            {
                if (object.Equals(_userGroup, value))
                    return;
                var before = userGroup;
                _userGroup = value;
                var after = userGroup;
                OnPropertyChanged(nameof(userGroup), before, after);
            }
        }

        public DateTime? lastLogin
        {
            get { return _lastLogin; }
            set
            {
                // The nullable DateTime values go to object.Equals, which compares the boxed
                // values, so assigning the same instant again raises nothing.
                if (DateTime.Equals(_lastLogin, value))
                    return;
                var before = lastLogin;
                _lastLogin = value;
                var after = lastLogin;
                OnPropertyChanged(nameof(lastLogin), before, after);
            }
        }

        public PasswordInvalid passwordInvalid
        {
            get { return _passwordInvalid; }
            set
            {
                // PasswordInvalid declares no Equals, so this is a reference comparison; changing
                // retryCount or lockedAt on the held instance raises no notification for
                // passwordInvalid.
                if (object.Equals(_passwordInvalid, value))
                    return;
                var before = passwordInvalid;
                _passwordInvalid = value;
                var after = passwordInvalid;
                OnPropertyChanged(nameof(passwordInvalid), before, after);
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
                _type = value;
                var after = type;
                OnPropertyChanged(nameof(type), before, after);
            }
        }

        public string accountType
        {
            get { return _accountType; }
            set
            {
                if (string.Equals(_accountType, value))
                    return;
                var before = accountType;
                _accountType = value;
                var after = accountType;
                OnPropertyChanged(nameof(accountType), before, after);
            }
        }

        public User()
        {
            // Runs through the setter, so a notification reaches the interceptor during
            // construction, while PropertyChanged has no subscribers yet; a JSON value for type,
            // if present, replaces this default after construction.
            this.type = "userGenerated";
        }

        /// <summary>
        /// Keeps the event's delegate field out of binary serialization, so subscribers are not
        /// serialized with the user.
        /// </summary>
        [field: NonSerializedAttribute()]
        public event PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged(string propertyName)
        {
            // Copies the delegate first so a handler removed on another thread between the null
            // check and the call cannot leave a null to invoke.
            PropertyChangedEventHandler handler = this.PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// The setters call this overload. It wraps the plain raise in an action instead of raising
        /// the event directly, so whether and when PropertyChanged fires rests with Intercept.
        /// </summary>
        protected void OnPropertyChanged(string propertyName, object before, object after)
        {
            var action = new Action(() => OnPropertyChanged(propertyName));
            PropertyChangedNotificationInterceptor.Intercept(this, action, propertyName, before, after);
        }
    }

    /// <summary>
    /// retryCount starts at 0 and lockedAt at null, and neither property raises a notification of
    /// its own.
    /// </summary>
    public class PasswordInvalid
    {
        public int retryCount { get; set; }
        //locked at
        public DateTime? lockedAt { get; set; }
    }
}
