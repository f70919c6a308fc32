namespace BrivaTia.v220.MeasurementParams
{
    /// <summary>
    /// Placeholder: callers import this namespace but take no type from it.
    /// </summary>
    internal static class V220MeasurementParamsNamespace
    {
    }
}
