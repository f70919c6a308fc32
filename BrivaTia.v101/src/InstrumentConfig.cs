using System.Collections.Generic;
using System.Runtime.Serialization;
using BrivaTia.Communication;

namespace BrivaTia.v101.Concretes
{
    /// <summary>
    /// The export/import configuration of a v101 instrument: rooms, locations, recipes, users and
    /// settings.
    /// </summary>
    [DataContract]
    public class InstrumentConfig : IInstrumentConfigBase
    {
        [DataMember(Name = "rooms")]
        public List<Room> Rooms { get; set; }

        [DataMember(Name = "locations")]
        public List<Location> Locations { get; set; }

        [DataMember(Name = "recipes")]
        public List<Recipe> Recipes { get; set; }

        [DataMember(Name = "users")]
        public List<User> Users { get; set; }

        [DataMember(Name = "settings")]
        public InstrumentSettings Settings { get; set; }

        [DataMember(Name = "validation")]
        public Validation Validation { get; set; }
    }
}
