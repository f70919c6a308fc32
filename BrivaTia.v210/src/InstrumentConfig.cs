using BrivaTia.Communication;
using BrivaTia.Helper;
using BrivaTia.v200;
using BrivaTia.v200.Concretes;
using Newtonsoft.Json;
using System.Collections.ObjectModel;
using System.Runtime.Serialization;

namespace BrivaTia.v210.Concretes
{
    /// <summary>
    /// Configuration "2.01": the v200 config with v210 recipes, certifications, users, user
    /// groups and settings.
    /// </summary>
    [DataContract]
    public class InstrumentConfig : IInstrumentConfigWithName
    {
        [DataMember(Name = "locations")]
        public ObservableCollection<Location> Locations { get; set; }

        [DataMember(Name = "recipes")]
        public ObservableCollection<Recipe> Recipes { get; set; }

        [DataMember(Name = "certifications")]
        public ObservableCollection<Certification> Certifications { get; set; }

        [DataMember(Name = "presets")]
        public ObservableCollection<Preset> Presets { get; set; }

        [DataMember(Name = "groups")]
        public ObservableCollection<Group> Groups { get; set; }

        [DataMember(Name = "users")]
        public ObservableCollection<User> Users { get; set; }

        [DataMember(Name = "userGroups")]
        public ObservableCollection<UserGroup> UserGroups { get; set; }

        [DataMember(Name = "validation")]
        public Validation Validation { get; set; }

        [DataMember(Name = "settings")]
        [JsonConverter(typeof(JsonInterfaceConverter<InstrumentSettings>))]
        public IInstrumentSettingsBase Settings { get; set; }

        [DataMember(Name = "configName")]
        public string ConfigName { get; set; }

        /// <summary>
        /// Deep copy by JSON round trip.
        /// </summary>
        public IInstrumentConfigWithName Clone()
        {
            return JsonConvert.DeserializeObject<InstrumentConfig>(JsonConvert.SerializeObject(this));
        }
    }
}
