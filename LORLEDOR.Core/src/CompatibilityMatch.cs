namespace LORLEDOR.Core
{
    /// <summary>
    /// How well a driver fits an instrument, or a point fits a driver. Values are compared with
    /// >= against a configured level and sorted, so the names of one tier share one value:
    /// no match; the generic fallback; a partial match; the levels a configuration asks for;
    /// the generic point's full match; a match on model or preference; an exact match.
    /// </summary>
    public enum CompatibilityMatch
    {
        None = 0,
        NoMatch = None,
        Incompatible = None,
        Unknown = None,

        Generic = 1,
        FreeDriver = Generic,

        Partial = 2,

        Equal = 3,
        Only = Equal,

        Full = 4,

        Preferred = 5,
        Same = Preferred,
        ModelOnly = Preferred,
        ModelPartNumber = Preferred,

        Exact = 6,
        BestMatch = Exact,
        HwAndSw = Exact,
        SaleableDriver = Exact,
        FullySupported = Exact,
        Complete = Exact,
    }
}
