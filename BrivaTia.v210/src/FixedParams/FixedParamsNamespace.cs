namespace BrivaTia.v210.FixedParams
{
    /// <summary>
    /// Placeholder: callers import this namespace but take no type from it.
    /// </summary>
    internal static class V210FixedParamsNamespace
    {
    }
}
