/*
 * Wraps a single group name, serialized under the key "name". Changes are reported through
 * OnPropertyChanged, which hands a deferred RaisePropertyChanged call to
 * PropertyChangedNotificationInterceptor.Intercept along with the old and new names.
 */
using BrivaTia.Helper;
using System;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace BrivaTia.v200.Concretes
{
    [DataContract]
    public class SimplifiedGroup : INotifyPropertyChanged
    {
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        private string _Name;
        [DataMember(Name = "name")]
        public string Name
        {
            get => _Name;
            set
            {
                // Ordinal, case-sensitive comparison: changing "Group" to "group" notifies, and
                // assigning null when the name is already null does not.
                if (!String.Equals(_Name, value, StringComparison.Ordinal))
                {
                    var before = Name;
                    _Name = value;
                    var after = Name;
                    OnPropertyChanged(nameof(Name), before, after);
                }
            }
        }

        protected void RaisePropertyChanged(string propertyName)
        {
            var p = PropertyChanged;
            if (p != null)
            {
                p(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        protected void OnPropertyChanged(string propertyName, object before, object after)
        {
            Action raisePropertyChangedAction = () => RaisePropertyChanged(propertyName);
            PropertyChangedNotificationInterceptor.Intercept(this, raisePropertyChangedAction, propertyName, before, after);
        }
    }
}
