namespace LORLEDOR.Instrument.Driver.Modbus_v149.Commands
{
    // The files import this namespace; nothing in it is called.
    internal static class Commands
    {
    }
}
