using System;
using System.Linq;
using LORLEDOR.Communication;
using LORLEDOR.Communication.Modbus;
using LORLEDOR.Core;
using Xunit;

namespace LMSXChange.Tests.Modbus
{
    public class ModbusUtilityTests
    {
        private static byte[] Hex(string hex) => Enumerable.Range(0, hex.Length / 2).Select(i => Convert.ToByte(hex.Substring(2 * i, 2), 16)).ToArray();

        private static byte[] Ascii(string text) => text.Select(c => (byte)c).ToArray();

        // Register 1 (one-based) is address 0; TCP gets the MBAP header, RTU the CRC (low byte first),
        // ASCII ':' + hex + LRC + CR LF.
        [Theory]
        [InlineData(ConnectionTypes.ModbusTcp, "000000000006110300000002")]
        [InlineData(ConnectionTypes.SerialModusRtu, "110300000002C69B")]
        [InlineData(ConnectionTypes.SerialModusAscii, "3A31313033303030303030303245410D0A")]
        public void ReadPacketIsFramedForTheLink(ConnectionTypes type, string expected)
        {
            var utility = new ModbusUtility(type, true);

            Assert.Equal(Hex(expected), utility.CreateReadPacket(ModbusCommand.HoldingRegisterRead, 0x11, 1, 2));
        }

        [Fact]
        public void ReplyDataIsTakenOutOfEachFrame()
        {
            var tcp = new ModbusUtility(ConnectionTypes.ModbusTcp, true);
            var rtu = new ModbusUtility(ConnectionTypes.SerialModusRtu, true);
            var ascii = new ModbusUtility(ConnectionTypes.SerialModusAscii, true);
            var rtuRead = Hex("1103040095000A").ToList();
            rtuRead.AddRange(rtu.CalculateCrc(rtuRead));

            Assert.Equal(Hex("0095000A"), tcp.GetDataFromResponse(Hex("0000000000071103040095000A")));
            Assert.Equal(Hex("0003000D"), tcp.GetDataFromResponse(Hex("00000000000611060003000D")));
            Assert.Equal(Hex("0095000A"), rtu.GetDataFromResponse(rtuRead.ToArray()));
            Assert.Equal(Hex("0002"), ascii.GetDataFromResponse(Ascii(":1103020002E8\r\n")));
        }

        [Fact]
        public void CorruptedSerialFramesGiveNoData()
        {
            var rtu = new ModbusUtility(ConnectionTypes.SerialModusRtu, true);
            var ascii = new ModbusUtility(ConnectionTypes.SerialModusAscii, true);

            Assert.Null(rtu.GetDataFromResponse(Hex("1103040095000A0000")));
            Assert.Null(ascii.GetDataFromResponse(Ascii(":1103020002E9\r\n")));
        }

        [Theory]
        [InlineData(ConnectionTypes.ModbusTcp, "00000000000311830B", typeof(ModbusGatewayTargetException))]
        [InlineData(ConnectionTypes.SerialModusRtu, "118302", typeof(ModbusOperationException))]
        public void ExceptionReplyThrows(ConnectionTypes type, string reply, Type expected)
        {
            var utility = new ModbusUtility(type, true);
            var frame = Hex(reply).ToList();
            if (type == ConnectionTypes.SerialModusRtu)
            {
                frame.AddRange(utility.CalculateCrc(frame));
            }

            Assert.Throws(expected, () => utility.GetDataFromResponse(frame.ToArray()));
        }
    }
}
