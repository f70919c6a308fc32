using System;

namespace BrivaTia.v200.Concretes
{
    /// <summary>
    /// No member equals 0, so an empty value carries no named status.
    /// </summary>
    [Flags]
    public enum ServiceFaultStatus
    {
        Unknown = 1, 
        CalibrationDue = 2
    }

}
