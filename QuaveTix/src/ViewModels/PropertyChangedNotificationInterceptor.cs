using System;

namespace QuaveTix.ViewModels
{
    /// <summary>
    /// This class redirects OnPropertyChanged related calls to BrivaTia.v200 to be used in the UI
    /// </summary>
    public static class PropertyChangedNotificationInterceptor
    {
        /// <summary>
        /// Calls <see cref="BrivaTia.v200.PropertyChangedNotificationInterceptor.Intercept(object, Action, string, object, object)"/>
        /// </summary>
        public static void Intercept(object target, Action onPropertyChangedAction, string propertyName,
            object before, object after)
            => BrivaTia.v200.PropertyChangedNotificationInterceptor.Intercept(target, onPropertyChangedAction,
                propertyName, before, after);
    }
}
