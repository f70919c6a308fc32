using BrivaTia.Communication.Protocol;
using Newtonsoft.Json;

namespace BrivaTia.Communication.MessageHandler
{
    /// <summary>
    /// A request whose options are a T, or a reply whose data is a T.
    /// </summary>
    public class JsonMessage<T> : JsonMessageHeader
    {
        [JsonConstructor]
        protected JsonMessage()
        {
        }

        public JsonMessage(string hmcGroupCommands, string group, T options)
            : base(hmcGroupCommands, group, options)
        {
        }

        [JsonProperty(EnvelopeKeys.Data, NullValueHandling = NullValueHandling.Ignore)]
        public T data { get; set; }
    }
}
