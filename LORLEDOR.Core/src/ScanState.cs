namespace LORLEDOR.Core
{
    public enum ScanState
    {
        None,
        Normal,
        Sample,
        Estimate,
        Missing,
        ReSample,
        Retry,
        Stop,
    }
}
