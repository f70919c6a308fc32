using System;

namespace BrivaTia.v200.Concretes
{
    /// <summary>
    /// None (0) is an empty value with no status.
    /// </summary>
    [Flags]
    public enum ServiceFaultStatus
    {
        Unknown = 1, 
        CalibrationDue = 2,
        None = 0,
        // Names the import code uses for the same bit; a fault without a known cause is Unknown.
        CalDue = CalibrationDue,
        Service = Unknown,
        Other = Unknown,
        Faulted = Unknown
    }

}
