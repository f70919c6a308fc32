/*
 * String names for the two airflow types.
 */
namespace QuaveTix.CleanRoomStandards
{
    public static class AirFlowTypes
    {
        public const string UniDirectional = "unidirectional";
        public const string NonUnidirectional = "non-unidirectional";
    }
}
