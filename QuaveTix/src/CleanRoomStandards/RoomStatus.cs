/*
 * String names for the room states: as-built, at-rest and in-operation.
 */
namespace QuaveTix.CleanRoomStandards
{
    public static class RoomStatus
    {
        public const string AsBuilt = "as-built";
        public const string AtRest = "at-rest";
        public const string InOperation = "in-operation";
    }
}
