using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace BrivaTia.v101.Concretes
{
    /// <summary>
    /// The USB part of the v101 instrument settings. Nothing here reads its members, so every key
    /// the instrument sends is kept as it came and sent back unchanged.
    /// </summary>
    public class UsbParam
    {
        [JsonExtensionData]
        public IDictionary<string, JToken> Values { get; set; } = new Dictionary<string, JToken>();
    }
}
