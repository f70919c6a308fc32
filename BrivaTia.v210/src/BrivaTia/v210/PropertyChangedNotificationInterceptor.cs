using System;

namespace BrivaTia.v210
{
    /// <summary>
    /// Forwards to the v200 interceptor so notification handling is shared across driver versions.
    /// </summary>
    public static class PropertyChangedNotificationInterceptor
    {
        public static void Intercept(object sender, Action action, string propertyName, object before, object after)
        {
            BrivaTia.v200.PropertyChangedNotificationInterceptor.Intercept(sender, action, propertyName, before, after);
        }
    }
}
