/*
 * Declares a connection contract that extends ICommunicationConnection with register writes and
 * reads, each taking a command, device address and register address and returning a byte array.
 */
namespace LORLEDOR.Communication.Modbus
{
    /// <summary>
    /// represents a Modbus connection object.
    /// </summary>
    public interface IModbusConnection : ICommunicationConnection
    {
        byte[] WriteRegister(ModbusCommand command, byte devAddress, ushort address, ushort data);
        /// <summary>
        /// Overload that takes the 16-bit value already split into its two bytes.
        /// </summary>
        byte[] WriteRegister(ModbusCommand command, byte devAddress, ushort address, byte highByte, byte lowByte);

        byte[] ReadRegisters(ModbusCommand command, byte devAddress, ushort address, ushort count);
        byte[] ReadRegisters(ModbusCommand command, byte devAddress, ushort address, ushort count, bool firstContact);
    }
}
