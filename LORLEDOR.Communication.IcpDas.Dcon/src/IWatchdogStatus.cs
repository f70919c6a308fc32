namespace LORLEDOR.Communication.IcpDas.Dcon
{
    /// <summary>
    /// The host watchdog status as read by "~AA0".
    /// </summary>
    public interface IWatchdogStatus
    {
        bool? Timedout { get; }
    }
}
