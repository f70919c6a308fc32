/*
 * Data-contract record for a progress report: whether work is running, its percentage, a numeric
 * type code and a flag that disables cancelling.
 */
using System.Runtime.Serialization;

namespace BrivaTia.v200.Concretes
{
    [DataContract]
    public class ProgressStatus
    {
        [DataMember(Name = "inProgress")]
        public bool InProgress { get; set; }
        [DataMember(Name = "progressPercentage")]
        public int ProgressPercentage { get; set; }
        [DataMember(Name = "type")]
        public int Type { get; set; }
        [DataMember(Name = "disableCancel")]
        public bool DisableCancel { get; set; }
    }
}
