/*
 * Holds six authentication settings, four on/off switches and two integers, as a bindable object.
 * Each property setter compares the new value with its backing field and returns without side
 * effects when they match. Otherwise it stores the value and passes the property name with its old
 * and new values to OnPropertyChanged. That method hands them, with a callback that raises
 * PropertyChanged, to PropertyChangedNotificationInterceptor.Intercept, so the setters never raise
 * the event directly.
 */
#region using

using BrivaTia.v200.Concretes;
using System.ComponentModel;

#endregion

namespace BrivaTia.v210.Concretes
{
    /// <summary>
    /// Concrete class implementation for the class IAuthenticationParam.
    /// </summary>
    public class AuthenticationParam : IAuthenticationParam, INotifyPropertyChanged
    {
        #region Member Variables

        /// <summary>
        /// Backing fields start at false and 0, so setting a property to that default on a new
        /// object raises no notification, because the equality check returns first.
        /// </summary>
        private bool _enableUsers;
        private bool _enableUserADGroups;
        private bool _enableUserPasswordLocalCache;
        private bool _enableGuest;
        /// <summary>
        /// No range is checked here: any int, including zero or a negative value, is stored as
        /// given.
        /// </summary>
        private int _loginRetry;
        private int _accountLockDuration;

        #endregion

        #region IAuthenticationParam

        public bool enableUsers
        {
            get => _enableUsers;
            set
            {
                // The early return keeps a repeated assignment away from the interceptor; setting
                // true twice in a row reports only the first change.
                if (_enableUsers == value) return;
                // before and after are read through the getter and passed on boxed as objects, so
                // the interceptor sees the old and new values.
                var before = enableUsers;
                _enableUsers = value;
                var after = enableUsers;
                OnPropertyChanged(nameof(enableUsers), before, after);
            }
        }
        public bool enableUserADGroups
        {
            get => _enableUserADGroups;
            set
            {
                if (_enableUserADGroups == value) return;
                var before = enableUserADGroups;
                _enableUserADGroups = value;
                var after = enableUserADGroups;
                OnPropertyChanged(nameof(enableUserADGroups), before, after);
            }
        }
        public bool enableUserPasswordLocalCache
        {
            get => _enableUserPasswordLocalCache;
            set
            {
                if (_enableUserPasswordLocalCache == value) return;
                var before = enableUserPasswordLocalCache;
                _enableUserPasswordLocalCache = value;
                var after = enableUserPasswordLocalCache;
                OnPropertyChanged(nameof(enableUserPasswordLocalCache), before, after);
            }
        }
        public bool enableGuest
        {
            get => _enableGuest;
            set
            {
                if (_enableGuest == value) return;
                var before = enableGuest;
                _enableGuest = value;
                var after = enableGuest;
                OnPropertyChanged(nameof(enableGuest), before, after);
            }
        }
        public int loginRetry
        {
            get => _loginRetry;
            set
            {
                if (_loginRetry == value) return;
                var before = loginRetry;
                _loginRetry = value;
                var after = loginRetry;
                OnPropertyChanged(nameof(loginRetry), before, after);
            }
        }
        public int accountLockDuration
        {
            get => _accountLockDuration;
            set
            {
                if (_accountLockDuration == value) return;
                var before = accountLockDuration;
                _accountLockDuration = value;
                var after = accountLockDuration;
                OnPropertyChanged(nameof(accountLockDuration), before, after);
            }
        }

        #endregion

        /// <summary>
        /// In this class it is raised only from NotifyPropertyChanged.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        protected void NotifyPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Every setter goes through here; the lambda captures propertyName so the callback raises
        /// the event for that name whenever the interceptor invokes it.
        /// </summary>
        protected void OnPropertyChanged(string propertyName, object before, object after)
        {
            PropertyChangedNotificationInterceptor.Intercept(this, () => NotifyPropertyChanged(propertyName), propertyName, before, after);
        }
    }
}
