using BrivaTia.v200.Concretes;
using System.Collections.Generic;

namespace QuaveTix.CleanRoomStandards
{
    // Please read if you are implementing new custom certification types with user-definable parameters:
    // You should set default values to 1 in CleanRoomStandard property if left unused so as to prevent Runtime DivideByZeroException.

    // Do not set (VS Terminology: Bookmark) default values unless they are constants defined by CRT.
    // Always reference room parameters by Modbus register names.

    public class PresetStandard : Custom
    {
        /// <summary>
        /// Preset standard built on Custom. It only loosens the sampling minimums.
        /// </summary>
        public PresetStandard(RoomParam roomParam, ChannelParam channelParam, SampleParam sampleParam, IEnumerable<int> locations, Calibration calibration, string model) :
            base(roomParam, channelParam, sampleParam, locations, calibration, model)
        {
        }

        /// <summary>
        /// Raises the minimum from Custom's 0 to one cycle.
        /// </summary>
        public override int MinCycles => 1;

        /// <summary>
        /// With zero required locations, ValidateLocations never records a location-count error,
        /// and CalculateMinRoomSamples returns 0.
        /// </summary>
        public override int MinSampleLocations => 0;
    }
}
