/*
 * Holds three string format settings as a bindable, JSON-serializable object. Each setter stores a
 * new value only when it differs by ordinal string comparison, then passes the property name and
 * the old and new values to PropertyChangedNotificationInterceptor.Intercept, along with an action
 * that raises PropertyChanged.
 */
using Newtonsoft.Json;
using System;
using System.ComponentModel;

namespace BrivaTia.v200.Concretes
{
    public class DataFormat2 : INotifyPropertyChanged
    {
        private string cellAlign_value;
        private string rawNorm_value;
        private string normalizeUnits_value;

        /// <summary>
        /// Only cellAlign is left out of the JSON when null; a null rawNorm or normalizeUnits
        /// follows the serializer's own null handling.
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public string cellAlign { get => cellAlign_value; set { if (cellAlign_value != value) { var before = cellAlign; cellAlign_value = value; var after = cellAlign; OnPropertyChanged("cellAlign", before, after); } } }

        public string rawNorm { get => rawNorm_value; set { if (rawNorm_value != value) { var before = rawNorm; rawNorm_value = value; var after = rawNorm; OnPropertyChanged("rawNorm", before, after); } } }
        public string normalizeUnits { get => normalizeUnits_value; set { if (normalizeUnits_value != value) { var before = normalizeUnits; normalizeUnits_value = value; var after = normalizeUnits; OnPropertyChanged("normalizeUnits", before, after); } } }

        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged(string propertyName)
            => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        /// <summary>
        /// Setters call this overload, so listeners are reached only through the action handed to
        /// Intercept.
        /// </summary>
        protected void OnPropertyChanged(string propertyName, object before, object after) =>
            PropertyChangedNotificationInterceptor.Intercept(
                sender: this,
                action: () => OnPropertyChanged(propertyName),
                propertyName: propertyName,
                before: before,
                after: after
            );
    }
}
