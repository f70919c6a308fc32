using System;

namespace BrivaTia.v200.Concretes
{
    /// <summary>
    /// Each value is its own bit, so statuses combine: Bad | No is 6. The value 0 has no name.
    /// </summary>
    [Flags]
    public enum FlowFaultStatus
    {
        Unknown = 1, 
        Bad = 2, 
        No = 4
    }

}
