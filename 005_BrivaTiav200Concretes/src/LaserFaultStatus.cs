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
        Life = 16
    }

}
