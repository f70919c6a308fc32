namespace LegacyPortableDriver.Concretes
{
    /// <summary>
    /// How the connection window reaches an instrument: Modbus over TCP/IP or a serial port, a
    /// DDTP device on a serial port, or a GalriNor instrument.
    /// </summary>
    public enum LegacyConnectionTypes
    {
        TCPIP,
        Serial,
        DDTP,
        GalriNor
    }
}
