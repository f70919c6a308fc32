using System;

namespace BrivaTia.v200
{
    /// <summary>
    /// Entry point of the concretes' setters: raises the notification through the action and
    /// hands the change to the active audit logger (see BrivaTia.Helper.PropertyChangedNotificationInterceptor).
    /// </summary>
    public static class PropertyChangedNotificationInterceptor
    {
        public static void Intercept(object sender, Action action, string propertyName, object before, object after)
        {
            BrivaTia.Helper.PropertyChangedNotificationInterceptor.Intercept(sender, action, propertyName, before, after);
        }
    }
}
