/*
 * Preset bundles an id, name, number, type and list of location numbers with alarm, optional
 * environmental alarm, sample, channel and output parameter objects. Create and CreateArray turn
 * arbitrary objects into presets through a JSON round trip. CreateNewEmptyPreset assembles a fresh
 * user-generated preset from each parameter class's defaults and overlays caller-supplied channel
 * enable flags. Setters notify only on an actual change: strings compare ordinally, numbers by
 * value, and objects through Object.Equals. Notification is routed through
 * PropertyChangedNotificationInterceptor.
 */
using Newtonsoft.Json;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace BrivaTia.v200.Concretes
{
    public class Preset : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        #region Fields

        /// <summary>
        /// Backing fields. A Preset built with new Preset(), or deserialized without some members,
        /// leaves those references null.
        /// </summary>
        private string _id;
        private ObservableCollection<int> _locations;
        private string _name;
        private AlarmParam _alarmParam;
        private AlarmParam _environmentalAlarmParam;
        private SampleParam _sampleParam;
        private ChannelParam _channelParam;
        private OutputParam _outputParam;
        private int _presetNumber;
        private string _type;

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the id.
        /// </summary>
        /// <value>
        /// The id.
        /// </value>
        public string id
        {
            get { return this._id; }
            set
            {
                if (String.Equals(this._id, value, StringComparison.Ordinal))
                    return;
                var oldValue = this.id;
                this._id = value;
                var newValue = this.id;
                this.OnPropertyChanged("id", oldValue, newValue);
            }
        }

        /// <summary>
        /// Gets or sets the locations.
        /// </summary>
        /// <value>
        /// The locations.
        /// </value>
        public ObservableCollection<int> locations
        {
            get { return this._locations; }
            set
            {
                if (Object.Equals(this._locations, value))
                    return;
                var oldValue = this.locations;
                this._locations = value;
                var newValue = this.locations;
                this.OnPropertyChanged("locations", oldValue, newValue);
            }
        }

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>
        /// The name.
        /// </value>
        public string name
        {
            get { return this._name; }
            set
            {
                if (String.Equals(this._name, value, StringComparison.Ordinal))
                    return;
                var oldValue = this.name;
                this._name = value;
                var newValue = this.name;
                this.OnPropertyChanged("name", oldValue, newValue);
            }
        }

        /// <summary>
        /// Gets or sets the alarm parameter.
        /// </summary>
        /// <value>
        /// The alarm parameter.
        /// </value>
        public AlarmParam alarmParam
        {
            get { return this._alarmParam; }
            set
            {
                // AlarmParam does not override Equals, so this is a reference check. Assigning a
                // newly built AlarmParam.CreateDefault() always notifies, even when its values
                // match the current ones.
                if (Object.Equals(this._alarmParam, value))
                    return;
                var oldValue = this.alarmParam;
                this._alarmParam = value;
                var newValue = this.alarmParam;
                this.OnPropertyChanged("alarmParam", oldValue, newValue);
            }
        }

        /// <summary>
        /// Null means the preset has no environmental alarm block. With NullValueHandling.Ignore, a
        /// null value is left out of serialized JSON. A JSON null is not applied on
        /// deserialization, so the instance keeps its existing value.
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public AlarmParam environmentalAlarmParam
        {
            get { return this._environmentalAlarmParam; }
            set
            {
                if (Object.Equals(this._environmentalAlarmParam, value))
                    return;
                var oldValue = this.environmentalAlarmParam;
                this._environmentalAlarmParam = value;
                var newValue = this.environmentalAlarmParam;
                this.OnPropertyChanged("environmentalAlarmParam", oldValue, newValue);
            }
        }

        /// <summary>
        /// Gets or sets the sample parameter.
        /// </summary>
        /// <value>
        /// The sample parameter.
        /// </value>
        public SampleParam sampleParam
        {
            get { return this._sampleParam; }
            set
            {
                if (Object.Equals(this._sampleParam, value))
                    return;
                var oldValue = this.sampleParam;
                this._sampleParam = value;
                var newValue = this.sampleParam;
                this.OnPropertyChanged("sampleParam", oldValue, newValue);
            }
        }

        /// <summary>
        /// Gets or sets the channel parameter.
        /// </summary>
        /// <value>
        /// The channel parameter.
        /// </value>
        public ChannelParam channelParam
        {
            get { return this._channelParam; }
            set
            {
                if (Object.Equals(this._channelParam, value))
                    return;
                var oldValue = this.channelParam;
                this._channelParam = value;
                var newValue = this.channelParam;
                this.OnPropertyChanged("channelParam", oldValue, newValue);
            }
        }

        /// <summary>
        /// Gets or sets the output parameter.
        /// </summary>
        /// <value>
        /// The output parameter.
        /// </value>
        public OutputParam outputParam
        {
            get { return this._outputParam; }
            set
            {
                if (Object.Equals(this._outputParam, value))
                    return;
                var oldValue = this.outputParam;
                this._outputParam = value;
                var newValue = this.outputParam;
                this.OnPropertyChanged("outputParam", oldValue, newValue);
            }
        }

        /// <summary>
        /// Gets or sets the preset number.
        /// </summary>
        /// <value>
        /// The preset number.
        /// </value>
        public int presetNumber
        {
            get { return this._presetNumber; }
            set
            {
                // Value comparison: setting presetNumber to 0 on a new Preset matches the field's
                // default and raises nothing.
                if (this._presetNumber == value)
                    return;
                var oldValue = this.presetNumber;
                this._presetNumber = value;
                var newValue = this.presetNumber;
                this.OnPropertyChanged("presetNumber", oldValue, newValue);
            }
        }

        /// <summary>
        /// Gets or sets the type.
        /// </summary>
        /// <value>
        /// The type.
        /// </value>
        public string type
        {
            get { return this._type; }
            set
            {
                // Ordinal, case-sensitive comparison: "UserGenerated" and "userGenerated" count as
                // different values.
                if (String.Equals(this._type, value, StringComparison.Ordinal))
                    return;
                var oldValue = this.type;
                this._type = value;
                var newValue = this.type;
                this.OnPropertyChanged("type", oldValue, newValue);
            }
        }
        #endregion

        /// <summary>
        /// The JSON round trip rebuilds the nested alarm, sample, channel and output objects as new
        /// instances, so the result shares no references with data.
        /// </summary>
        public static Preset Create(object data)
        {
            return JsonConvert.DeserializeObject<Preset>(JsonConvert.SerializeObject(data));
        }

        /// <summary>
        /// Array variant; data must serialize to a JSON array.
        /// </summary>
        public static Preset[] CreateArray(object data)
        {
            return JsonConvert.DeserializeObject<Preset[]>(JsonConvert.SerializeObject(data));
        }

        /// <summary>
        /// Setters run in initializer order, and each one passes through the interceptor.
        /// environmentalAlarmParam holds the two-slot AlarmParam only when
        /// includeEnvironmentalAlarmParam is true and is otherwise null, which keeps it out of
        /// serialized JSON. locations starts empty rather than null, so it serializes as an empty
        /// array.
        /// </summary>
        public static Preset CreateNewEmptyPreset(string newName, int number, bool[] globalChannels, bool includeEnvironmentalAlarmParam)
        {
            var retVal = new Preset()
            {
                name = newName,
                presetNumber = number,
                channelParam = ChannelParam.CreateDefault(),
                outputParam = OutputParam.CreateDefault(),
                sampleParam = SampleParam.CreateDefault(),
                alarmParam = AlarmParam.CreateDefault(),
                environmentalAlarmParam = includeEnvironmentalAlarmParam ? AlarmParam.CreateDefaultEnvironmentalAlarmParam() : null,
                locations = new ObservableCollection<int>(),
                type = "userGenerated"
            };
            // A null globalChannels keeps the default channel flags. Otherwise, flags are copied
            // by index up to the shorter of the two lists. With 10 flags and 8 channelEnable
            // entries, indexes 0-7 are overwritten and 8-9 are ignored. With 3 flags, only indexes
            // 0-2 change and the rest keep ChannelParam.CreateDefault's values.
            if (globalChannels != null)
            {
                for (int i = 0; i < globalChannels.Length; i++)
                {
                    if (retVal.channelParam.channelEnable.Count > i)
                    {
                        // Writes into the existing channelEnable list instead of replacing it, so
                        // the channelParam setter is not involved.
                        retVal.channelParam.channelEnable[i] = globalChannels[i];
                    }
                }
            }
            return retVal;
        }

        /// <summary>
        /// Raises PropertyChanged with only the name; nothing happens without subscribers.
        /// </summary>
        protected void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Called by every setter; PropertyChanged is raised only if Intercept invokes the supplied
        /// callback.
        /// </summary>
        protected void OnPropertyChanged(string propertyName, object before, object after)
        {
            Action raisePropertyChanged = () => OnPropertyChanged(propertyName);
            PropertyChangedNotificationInterceptor.Intercept(this, raisePropertyChanged, propertyName, before, after);
        }


    }
}
