using System;

namespace BrivaTia.v200.Concretes
{
    /// <summary>
    /// Each value is its own bit, so statuses combine: Bad | No is 6; None is 0.
    /// </summary>
    [Flags]
    public enum FlowFaultStatus
    {
        None = 0,
        Unknown = 1, 
        Bad = 2, 
        No = 4,
        // Names the import code uses for the same bits; a fault without a known cause is Unknown.
        BadFlow = Bad,
        NoFlow = No,
        Flow = Unknown,
        Other = Unknown,
        Faulted = Unknown
    }

}
