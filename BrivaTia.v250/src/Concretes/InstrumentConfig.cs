/*
 * Holds one instrument configuration: the collections of locations, recipes, certifications,
 * presets, groups, users, user groups and data tags, plus validation data, settings and a name.
 * The DataMember names give the JSON keys. Clone copies the whole object by writing it to JSON and
 * reading it back.
 */
using BrivaTia.Communication;
using BrivaTia.Helper;
using System;
using System.Collections.ObjectModel;
using System.Runtime.Serialization;
using BrivaTia.v200;
using BrivaTia.v200.Concretes;
using BrivaTia.v210.Concretes;
using BrivaTia.v230.Concretes;
using Newtonsoft.Json;

namespace BrivaTia.v250.Concretes
{
    [DataContract]
    public class InstrumentConfig : IInstrumentConfigWithName
    {
        [DataMember(Name = "locations")]
        public ObservableCollection<BrivaTia.v200.Concretes.Location> Locations
        {
            get;
            set;
        }

        [DataMember(Name = "recipes")]
        public ObservableCollection<BrivaTia.v230.Concretes.Recipe> Recipes
        {
            get;
            set;
        }

        [DataMember(Name = "certifications")]
        public ObservableCollection<BrivaTia.v230.Concretes.Certification> Certifications
        {
            get;
            set;
        }

        [DataMember(Name = "presets")]
        public ObservableCollection<BrivaTia.v200.Concretes.Preset> Presets
        {
            get;
            set;
        }

        [DataMember(Name = "groups")]
        public ObservableCollection<BrivaTia.v200.Concretes.Group> Groups
        {
            get;
            set;
        }

        [DataMember(Name = "users")]
        public ObservableCollection<BrivaTia.v210.Concretes.User> Users
        {
            get;
            set;
        }

        [DataMember(Name = "userGroups")]
        public ObservableCollection<BrivaTia.v210.Concretes.UserGroup> UserGroups
        {
            get;
            set;
        }

        [DataMember(Name = "dataTags")]
        public ObservableCollection<BrivaTia.v200.Concretes.DataTag> DataTags
        {
            get;
            set;
        }

        /// <summary>
        /// The default value means a new config always sends a non-null "validation" object with an
        /// empty channel label list, even when nothing else sets this property.
        /// </summary>
        [DataMember(Name = "validation")]
        [Obsolete("This is used to make sure older instruments won't accept newer configs.  It should not be used.")]
        public BrivaTia.Communication.Validation ValidationOld { get; set; } = new BrivaTia.Communication.Validation() { ChannelLabels = new ObservableCollection<string>(), Version = "" };

        /// <summary>
        /// The current validation data is written under the separate key "validationNew", so it
        /// does not clash with the "validation" key kept for older instruments.
        /// </summary>
        [DataMember(Name = "validationNew")]
        public BrivaTia.Communication.Validation Validation
        {
            get;
            set;
        }

        /// <summary>
        /// The property is typed as an interface, so Json.NET uses the converter from this
        /// attribute when it reads and writes the settings; the converter's type argument names the
        /// concrete InstrumentSettings.
        /// </summary>
        [DataMember(Name = "settings")]
        [JsonConverter(typeof(JsonInterfaceConverter<InstrumentSettings>))]
        public IInstrumentSettingsBase Settings
        {
            get;
            set;
        }

        [DataMember(Name = "configName")]
        public string ConfigName { get; set; }

        /// <summary>
        /// Makes a deep copy by serializing to JSON and deserializing into a new v250
        /// InstrumentConfig, so the copy's collections are separate from the original's. Only
        /// members that are serialized survive the copy.
        /// </summary>
        public IInstrumentConfigWithName Clone()
        {
            return JsonConvert.DeserializeObject<BrivaTia.v250.Concretes.InstrumentConfig>(JsonConvert.SerializeObject(this));
        }
    }
}
