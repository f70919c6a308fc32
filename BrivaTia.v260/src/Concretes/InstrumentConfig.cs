/*
 * Holds an instrument's whole configuration as observable collections and objects, each serialized
 * under an explicit JSON member name. Its element types come from this version's namespace and
 * from several earlier ones. Clone makes its copy by writing the object to JSON and reading it
 * back, so the copy keeps only what serialization carries.
 */
using System;
using System.Collections.ObjectModel;
using BrivaTia.Communication;
using BrivaTia.Helper;
using BrivaTia.v200;
using BrivaTia.v200.Concretes;
using BrivaTia.v210.Concretes;
using BrivaTia.v220.Concretes;
using BrivaTia.v230.Concretes;
using Newtonsoft.Json;
using System.Runtime.Serialization;

namespace BrivaTia.v260.Concretes
{
  [DataContract]
  public class InstrumentConfig : IInstrumentConfigWithName
  {
    [DataMember(Name = "locations")]
    public ObservableCollection<Location> Locations { get; set; }

    [DataMember(Name = "recipes")]
    public ObservableCollection<BrivaTia.v230.Concretes.Recipe> Recipes { get; set; }

    [DataMember(Name = "certifications")]
    public ObservableCollection<BrivaTia.v230.Concretes.Certification> Certifications { get; set; }

    [DataMember(Name = "presets")]
    public ObservableCollection<Preset> Presets { get; set; }

    [DataMember(Name = "groups")]
    public ObservableCollection<Group> Groups { get; set; }

    [DataMember(Name = "users")]
    public ObservableCollection<BrivaTia.v210.Concretes.User> Users { get; set; }

    [DataMember(Name = "userGroups")]
    public ObservableCollection<UserGroup> UserGroups { get; set; }

    [DataMember(Name = "dataTags")]
    public ObservableCollection<DataTag> DataTags { get; set; }

    [DataMember(Name = "validationNew")]
    public Validation Validation { get; set; }

    /// <summary>
    /// Settings is declared as an interface, so reading it from JSON goes through a converter whose
    /// type argument is InstrumentSettings.
    /// </summary>
    [DataMember(Name = "settings")]
    [JsonConverter(typeof(JsonInterfaceConverter<InstrumentSettings>))]
    public IInstrumentSettingsBase Settings { get; set; }

    [DataMember(Name = "configName")]
    public string ConfigName { get; set; }

    /// <summary>
    /// Starts out as a Validation with an empty label list and an empty version, so the
    /// "validation" member is written even if it is never set.
    /// </summary>
    [Obsolete("This is used to make sure older instruments won't accept newer configs.  It should not be used.")]
    [DataMember(Name = "validation")]
    public Validation ValidationOld { get; set; } = new Validation()
    {
      ChannelLabels = new ObservableCollection<string>(),
      Version = string.Empty
    };

    /// <summary>
    /// The round trip gives new collections and element objects, so changes to the clone do not
    /// reach the original; a member without DataMember would not be copied.
    /// </summary>
    public IInstrumentConfigWithName Clone()
    {
      return JsonConvert.DeserializeObject<InstrumentConfig>(JsonConvert.SerializeObject(this));
    }
  }
}
