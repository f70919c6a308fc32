/*
 * Data-contract record carrying a passcode, a remaining-retries count and an untyped server
 * status, under camelCase member names.
 */
using System.Runtime.Serialization;

namespace BrivaTia.v200.Concretes
{
    [DataContract]
    public class PasscodeConfig
    {
        [DataMember(Name = "passcode")]
        public int Passcode { get; set; }

        [DataMember(Name = "remainingRetries")]
        public int RemainingRetries { get; set; }

        [DataMember(Name = "serverStatus")]
        public object ServerStatus { get; set; }
    }

}
