using BrivaTia.Communication;
using BrivaTia.Helper;
using BrivaTia.v200;
using Newtonsoft.Json;
using System.Collections.ObjectModel;
using System.Runtime.Serialization;

namespace BrivaTia.v230.Concretes
{
    /// <summary>
    /// Configuration "2.03": v230 recipes, certifications and settings, v210 users and user groups.
    /// </summary>
    [DataContract]
    public class InstrumentConfig : IInstrumentConfigWithName
    {
        [DataMember(Name = "locations")]
        public ObservableCollection<BrivaTia.v200.Concretes.Location> Locations { get; set; }

        [DataMember(Name = "recipes")]
        public ObservableCollection<BrivaTia.v230.Concretes.Recipe> Recipes { get; set; }

        [DataMember(Name = "certifications")]
        public ObservableCollection<BrivaTia.v230.Concretes.Certification> Certifications { get; set; }

        [DataMember(Name = "presets")]
        public ObservableCollection<BrivaTia.v200.Concretes.Preset> Presets { get; set; }

        [DataMember(Name = "groups")]
        public ObservableCollection<BrivaTia.v200.Concretes.Group> Groups { get; set; }

        [DataMember(Name = "users")]
        public ObservableCollection<BrivaTia.v210.Concretes.User> Users { get; set; }

        [DataMember(Name = "userGroups")]
        public ObservableCollection<BrivaTia.v210.Concretes.UserGroup> UserGroups { get; set; }

        [DataMember(Name = "dataTags")]
        public ObservableCollection<BrivaTia.v200.Concretes.DataTag> DataTags { get; set; }

        [DataMember(Name = "validation")]
        public Validation Validation { get; set; }

        [DataMember(Name = "settings")]
        [JsonConverter(typeof(JsonInterfaceConverter<BrivaTia.v230.Concretes.InstrumentSettings>))]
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
