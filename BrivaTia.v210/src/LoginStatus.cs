/*
 * Carries the result of a login attempt as a bindable object: a text message, a success flag, the
 * user, and two raw JSON token fields for errors. Each setter returns early on an unchanged value.
 * Otherwise it stores the value and passes the name with its old and new values to
 * OnPropertyChanged, which routes the change through PropertyChangedNotificationInterceptor with a
 * callback that raises PropertyChanged.
 */
#region using

using BrivaTia.v200.Concretes;
using Newtonsoft.Json.Linq;
using System;
using System.ComponentModel;

#endregion

namespace BrivaTia.v210.Concretes
{
    public class LoginStatus : INotifyPropertyChanged
    {
        #region Member Variables

        private string _message;
        private bool _success;
        private User _user;
        /// <summary>
        /// Held as JToken so any JSON shape, whether object, array or scalar, can be kept without a
        /// fixed class.
        /// </summary>
        private JToken _errors;
        private JToken _errorMisc;

        #endregion

        public string message
        {
            get => _message;
            set
            {
                // The comparison is ordinal and case-sensitive, and it treats null and an empty
                // string as different messages.
                if (string.Equals(_message, value, StringComparison.Ordinal)) return;
                var before = message;
                _message = value;
                var after = message;
                OnPropertyChanged(nameof(message), before, after);
            }
        }
        public bool success
        {
            get => _success;
            set
            {
                if (_success == value) return;
                var before = success;
                _success = value;
                var after = success;
                OnPropertyChanged(nameof(success), before, after);
            }
        }
        public User user
        {
            get => _user;
            set
            {
                if (Equals(_user, value)) return;
                var before = user;
                _user = value;
                var after = user;
                OnPropertyChanged(nameof(user), before, after);
            }
        }
        public JToken errors
        {
            get => _errors;
            set
            {
                // object.Equals defers to the token's own Equals when both values are non-null, so
                // whether two separate tokens with the same content count as equal depends on that
                // type.
                if (Equals(_errors, value)) return;
                var before = errors;
                _errors = value;
                var after = errors;
                OnPropertyChanged(nameof(errors), before, after);
            }
        }
        public JToken errorMisc
        {
            get => _errorMisc;
            set
            {
                if (Equals(_errorMisc, value)) return;
                var before = errorMisc;
                _errorMisc = value;
                var after = errorMisc;
                OnPropertyChanged(nameof(errorMisc), before, after);
            }
        }


        public event PropertyChangedEventHandler PropertyChanged;

        protected void NotifyPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        protected void OnPropertyChanged(string propertyName, object before, object after)
        {
            PropertyChangedNotificationInterceptor.Intercept(this, () => NotifyPropertyChanged(propertyName), propertyName, before, after);
        }
    }
}
