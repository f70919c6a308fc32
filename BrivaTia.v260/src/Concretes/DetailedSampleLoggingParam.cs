using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Collections.Generic;

namespace BrivaTia.v260.Concretes
{
    /// <summary>
    /// The detailed sample logging block of the 2.6 sampling settings. Nothing in the program
    /// reads its fields, so they are kept as read (every key) and written back unchanged.
    /// </summary>
    public class DetailedSampleLoggingParam
    {
        [JsonExtensionData]
        public IDictionary<string, JToken> Values { get; set; } = new Dictionary<string, JToken>();
    }
}
