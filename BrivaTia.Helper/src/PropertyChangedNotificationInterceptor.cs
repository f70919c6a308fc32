using System;

namespace BrivaTia.Helper
{
    /// <summary>
    /// Every setter of the instrument concretes reports its change here: the action raises
    /// PropertyChanged, and the change (sender, property, old and new value) is then handed to the
    /// active change log, if one is set (the audit logger of the configuration editors sets it).
    /// </summary>
    public static class PropertyChangedNotificationInterceptor
    {
        /// <summary>
        /// Receives (sender, propertyName, before, after) of each change; null while nothing logs.
        /// </summary>
        public static Action<object, string, object, object> ChangeLogger { get; set; }

        public static void Intercept(object sender, Action action, string propertyName, object before, object after)
        {
            action?.Invoke();
            ChangeLogger?.Invoke(sender, propertyName, before, after);
        }
    }
}
