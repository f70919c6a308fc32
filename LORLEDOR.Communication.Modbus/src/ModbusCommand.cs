namespace LORLEDOR.Communication.Modbus
{
    /// <summary>
    /// Modbus function codes used by the drivers; each value is the code sent on the wire.
    /// </summary>
    public enum ModbusCommand : byte
    {
        /// <summary>
        /// Read coils (function code 01).
        /// </summary>
        CoilRead = 0x01,

        /// <summary>
        /// Another name for <see cref="CoilRead"/>.
        /// </summary>
        ReadCoils = CoilRead,

        /// <summary>
        /// Read holding registers (function code 03).
        /// </summary>
        HoldingRegisterRead = 0x03,

        /// <summary>
        /// Read input registers (function code 04).
        /// </summary>
        InputRegisterRead = 0x04,

        /// <summary>
        /// Write a single coil (function code 05).
        /// </summary>
        CoilWrite = 0x05,

        /// <summary>
        /// Write a single holding register (function code 06).
        /// </summary>
        HoldingRegisterWrite = 0x06
    }
}
