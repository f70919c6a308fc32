using BrivaTia.Communication.Protocol;
using Newtonsoft.Json;

namespace BrivaTia.Communication.MessageHandler
{
    /// <summary>
    /// The envelope of every message: {"id", "command", "group", "options"}; a reply adds "data".
    /// GalriNorCommunication numbers each request (id); the instrument echoes the id in its reply,
    /// broadcasts carry none.
    /// </summary>
    public class JsonMessageHeader
    {
        [JsonConstructor]
        protected JsonMessageHeader()
        {
        }

        public JsonMessageHeader(string hmcGroupCommands, string group, object options)
        {
            command = hmcGroupCommands;
            this.group = group;
            this.options = options;
        }

        [JsonProperty(EnvelopeKeys.Id, NullValueHandling = NullValueHandling.Ignore)]
        public long? id { get; set; }

        [JsonProperty(EnvelopeKeys.Command)]
        public string command { get; set; }

        [JsonProperty(EnvelopeKeys.Group)]
        public string group { get; set; }

        [JsonProperty(EnvelopeKeys.Options)]
        public object options { get; set; }
    }
}
