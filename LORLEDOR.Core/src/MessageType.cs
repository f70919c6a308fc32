namespace LORLEDOR.Core
{
    /// <summary>
    /// Kinds of service messages; messages carry the name (ToString) as their type.
    /// </summary>
    public enum MessageType
    {
        Message,
        Information,
        Warning,
        WARNING,
        Error,
        Event,
        Change,
        ConfigChangeEvent,
        DeviceStatusChange,
        FaultState,
        HAND_SHAKE,
        Instrument,
        InstrumentError,
        RefreshInstruments,
    }
}
