namespace LORLEDOR.Core
{
    public enum AggregateType
    {
        Average,
        Maximum,
        Minimum,
    }
}
