using System.Runtime.Serialization;
using Newtonsoft.Json;

namespace BrivaTia.v101.Concretes
{
    /// <summary>
    /// What the v101 instrument samples with now: batch, location, recipe, room and user. Members
    /// left null are not sent, so a partial update changes only what is set.
    /// </summary>
    [DataContract]
    public class CurrentSettings
    {
        [JsonProperty("currentBatch", NullValueHandling = NullValueHandling.Ignore)]
        public string CurrentBatch { get; set; }

        [JsonProperty("currentLocation", NullValueHandling = NullValueHandling.Ignore)]
        public Location CurrentLocation { get; set; }

        [JsonProperty("currentRecipe", NullValueHandling = NullValueHandling.Ignore)]
        public Recipe CurrentRecipe { get; set; }

        [JsonProperty("currentRoom", NullValueHandling = NullValueHandling.Ignore)]
        public Room CurrentRoom { get; set; }

        [JsonProperty("currentUser", NullValueHandling = NullValueHandling.Ignore)]
        public User CurrentUser { get; set; }

        [DataMember(Name = "id")]
        public string ID { get; set; }
    }
}
