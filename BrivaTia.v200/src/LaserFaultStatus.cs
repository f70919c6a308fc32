using System;

namespace BrivaTia.v200.Concretes
{
    /// <summary>
    /// The faults are separate bits and can be set together: Power | Supply is 10.
    /// </summary>
    [Flags]
    public enum LaserFaultStatus
    {
        Unknown = 1, 
        Power = 2, 
        Current = 4, 
        Supply = 8, 
        Life = 16,
        None = 0,
        // Names the import code uses for the same bits; a fault without a known cause is Unknown.
        PowerNotStabilized = Power,
        LowCurrent = Current,
        SupplyVoltageNotStabilized = Supply,
        ShortLaserLifetime = Life,
        Laser = Unknown,
        Other = Unknown,
        Faulted = Unknown
    }

}
