/*
 * Holds one audit-trail entry: the collection and field involved, a message, an optional comment,
 * the old and new values, the acting user and the time of the change.
 */
using Newtonsoft.Json;
using System;
using System.Runtime.Serialization;

namespace BrivaTia.v200.Concretes
{
    public class AuditTrail
    {
        [DataMember(Name = "collection")]
        public string Collection { get; set; }

        [DataMember(Name = "field")]
        public string Field { get; set; }

        [DataMember(Name = "message")]
        public string Message { get; set; }

        /// <summary>
        /// Json.NET leaves this key out of its output when Comment is null.
        /// </summary>
        [DataMember(Name = "comment")]
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public string Comment { get; set; }

        [DataMember(Name = "newValue")]
        public object NewValue { get; set; }

        [DataMember(Name = "oldValue")]
        public object OldValue { get; set; }

        [DataMember(Name = "user")]
        public object User { get; set; }

        [DataMember(Name = "timestamp")]
        public DateTime Timestamp { get; set; }
    }
}
