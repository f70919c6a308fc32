namespace BrivaTia.v230.FixedParams
{
    /// <summary>
    /// Placeholder: callers import this namespace but take no type from it.
    /// </summary>
    internal static class V230FixedParamsNamespace
    {
    }
}
