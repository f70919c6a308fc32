using BrivaTia.v200.Concretes;
using System;

namespace BrivaTia.v200.LSDxFileFormat
{
    /// <summary>
    /// Each status is one bit, so BadLaser | BadFlow gives 3. No member is 0.
    /// </summary>
    [Flags]
    public enum ExpressDataPointStatus
    {
        BadLaser = 1, 
        BadFlow = 2, 
        Overflow = 4, 
        Service = 8, 
        ThresholdHigh = 16, 
        ThresholdLow = 32, 
        BadSampler = 64,
        // Names the Express import reads for the same bits.
        LaserFault = BadLaser,
        FlowFault = BadFlow,
        ServiceFault = Service
    }
}
