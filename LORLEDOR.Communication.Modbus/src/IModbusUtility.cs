/*
 * Declares packet helpers tied to a connection type: read and write packets, ASCII translation
 * both ways, and CRC and LRC checksums over byte lists.
 */
namespace LORLEDOR.Communication.Modbus
{
    using System.Collections.Generic;
    using LORLEDOR.Core;

    public interface IModbusUtility
    {
        ConnectionTypes ConnectionType { get; }

        /// <summary>
        /// The sequence number defaults to zero when omitted.
        /// </summary>
        byte[] CreateReadPacket(ModbusCommand command, byte slaveAddress, ushort registerNumber, ushort numberOfRegisters, ushort sequenceNumber = 0);

        byte[] CreateWritePacket(ModbusCommand command, byte slaveAddress, ushort registerNumber, byte highByte, byte lowByte, ushort sequenceNumber = 0);

        List<byte> TranslateToAscii(IEnumerable<byte> numbers);

        List<byte> TranslateFromAscii(IEnumerable<byte> hexChars);

        byte[] GetBytes(ushort data);

        byte[] CalculateCrc(List<byte> data);

        byte CalculateLrc(List<byte> data);
    }
}
