/*
 * Base for view models that report changes: each change, with its before and after values, goes
 * first to PropertyChangedNotificationInterceptor.Intercept and is then raised as PropertyChanged.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using QuaveTix.Annotations;

namespace QuaveTix.ViewModels
{
    [Serializable]
    public class BaseViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// Not serialized, so subscribers are not written along with the model.
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        [NotifyPropertyChangedInvocator]
        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null, object before = null, object after = null)
        {
            // For these four names the before and after values are passed as strings; all other
            // names pass them as objects.
            if (propertyName == "ProtocolType" || propertyName == "SelectedBracketMode" || propertyName == "Display1stScreen" || propertyName == "Display2ndScreen")
            {
                PropertyChangedNotificationInterceptor.Intercept(this, null, propertyName, before.ToString(), after.ToString());
            }
            else
            {
                PropertyChangedNotificationInterceptor.Intercept(this, null, propertyName, before, after);
            }
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
