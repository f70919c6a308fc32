namespace LORLEDOR.Instrument.Driver.Modbus_v149
{
    /// <summary>
    /// Communication modes (type of communication) used to send command to the instrument.
    /// </summary>
    public enum CommandType
    {
        /// <summary>
        /// read a single register
        /// </summary>
        Read,

        /// <summary>
        ///  read multiple registers
        /// </summary>
        ReadMultiple,

        /// <summary>
        /// write a single register
        /// </summary>
        Write,

        /// <summary>
        /// write multiple registers
        /// </summary>
        WriteMultiple,

        /// <summary>
        /// read a register that is also written
        /// </summary>
        ReadWrite
    };
}
