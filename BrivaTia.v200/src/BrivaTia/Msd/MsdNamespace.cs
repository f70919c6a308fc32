namespace BrivaTia.Msd
{
    /// <summary>
    /// Placeholder: callers import this namespace but take no type from it.
    /// </summary>
    internal static class MsdNamespace
    {
    }
}
