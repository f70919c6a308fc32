/*
 * Gathers a full instrument configuration under fixed JSON keys: lists of locations, recipes,
 * certifications, presets, groups and users, a validation block, settings and a name. All of these
 * are plain auto-properties that raise no change events.
 */
using BrivaTia.Communication;
using BrivaTia.Helper;
using Newtonsoft.Json;
using System.Collections.ObjectModel;
using System.Runtime.Serialization;

namespace BrivaTia.v200.Concretes
{
	[DataContract]
	public class InstrumentConfig : IInstrumentConfigWithName, IInstrumentConfigBase
	{
		#region Properties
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
		[DataMember(Name = "validation")]
		public Validation Validation { get; set; }
		/// <summary>
		/// Json.NET cannot create an interface on its own. This attribute names InstrumentSettings
		/// as the converter's type argument for reading this member.
		/// </summary>
		[JsonConverter(typeof(JsonInterfaceConverter<InstrumentSettings>))]
		[DataMember(Name = "settings")]
		public IInstrumentSettingsBase Settings { get; set; }
		[DataMember(Name = "configName")]
		public string ConfigName { get; set; }
		#endregion

		#region Normal Functions
		/// <summary>
		/// Deep copy by JSON round trip. The copy shares no lists or items with the source, and
		/// members without DataMember are not carried over.
		/// </summary>
		public IInstrumentConfigWithName Clone()
		{
			string jsonString = JsonConvert.SerializeObject(this);
			return JsonConvert.DeserializeObject<InstrumentConfig>(jsonString);
		}
		#endregion
	}
}
