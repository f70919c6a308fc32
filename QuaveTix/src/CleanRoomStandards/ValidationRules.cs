/*
 * Rule keys for a standard's validation error and warning messages.
 */
namespace QuaveTix.CleanRoomStandards
{
    public enum ValidationRules
    {
        SampleTimeOutOfRange,
        LocationCount,
        NotAllChannelsEnable
    }
}
