namespace BrivaTia.v260.FixedParams.V1
{
    /// <summary>
    /// Placeholder: callers import this namespace but take no type from it.
    /// </summary>
    internal static class V260FixedParamsV1Namespace
    {
    }
}
