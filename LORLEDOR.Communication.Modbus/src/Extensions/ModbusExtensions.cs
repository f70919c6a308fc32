namespace LORLEDOR.Communication.Modbus.Extensions
{
    // The files import this namespace; nothing in it is called.
    internal static class ModbusExtensions
    {
    }
}
