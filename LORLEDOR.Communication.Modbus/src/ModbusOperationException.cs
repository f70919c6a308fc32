using System;

namespace LORLEDOR.Communication.Modbus
{
    /// <summary>
    /// Thrown when a device answers a request with a Modbus exception reply.
    /// </summary>
    public class ModbusOperationException : Exception
    {
        public ModbusOperationException(string message) : base(message)
        {
        }
    }
}
