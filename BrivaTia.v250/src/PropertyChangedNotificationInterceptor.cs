/*
 * Intercept passes all of its arguments unchanged to the v200
 * PropertyChangedNotificationInterceptor and adds nothing of its own.
 */
using System;

namespace BrivaTia.v250
{
    public static class PropertyChangedNotificationInterceptor
    {
        public static void Intercept(object target, Action onPropertyChangedAction, string propertyName, object before, object after)
        {
            BrivaTia.v200.PropertyChangedNotificationInterceptor.Intercept(target, onPropertyChangedAction, propertyName, before, after);
        }
    }
}
