using System;
using System.Collections.Generic;
using System.Linq;
using LORLEDOR.Core;

namespace LORLEDOR.Communication.Modbus
{
	/// <summary>
	/// Builds Modbus request frames and takes the data out of reply frames, for Modbus TCP (MBAP
	/// header), RTU (CRC-16) and ASCII (':' hex text with LRC, ended by CR LF) links.
	/// </summary>
	public class ModbusUtility : IModbusUtility
	{
		#region Public Constructors

		/// <summary>
		/// Returns a utility for the framing of the given connection type.
		/// </summary>
		/// <param name="connectionType">ModbusTcp, SerialModusRtu or SerialModusAscii.</param>
		/// <param name="oneBasedRegisters">True when register numbers count from one (register 1 is sent as address 0).</param>
		public ModbusUtility(ConnectionTypes connectionType, bool oneBasedRegisters)
		{
			ConnectionType = connectionType;
			this.oneBasedRegisters = oneBasedRegisters;
		}

		#endregion

		#region Public Properties

		#region IModbusUtility Members

		/// <summary>
		/// Gets the connection type whose framing this utility uses.
		/// </summary>
		public ConnectionTypes ConnectionType { get; private set; }

		#endregion

		#endregion

		#region Public Methods

		#region IModbusUtility Members

		/// <summary>
		/// Creates a read request for numberOfRegisters registers (or coils) starting at registerNumber.
		/// </summary>
		public byte[] CreateReadPacket(ModbusCommand command, byte slaveAddress, ushort registerNumber, ushort numberOfRegisters, ushort sequenceNumber = 0)
		{
			List<byte> Pdu = new List<byte> { (byte)command };
			Pdu.AddRange(GetBytes(GetAddress(registerNumber)));
			Pdu.AddRange(GetBytes(numberOfRegisters));

			return CreateFrame(slaveAddress, Pdu, sequenceNumber);
		}

		/// <summary>
		/// Creates a single register (or coil) write request; highByte is sent first.
		/// </summary>
		public byte[] CreateWritePacket(ModbusCommand command, byte slaveAddress, ushort registerNumber, byte highByte, byte lowByte, ushort sequenceNumber = 0)
		{
			List<byte> Pdu = new List<byte> { (byte)command };
			Pdu.AddRange(GetBytes(GetAddress(registerNumber)));
			Pdu.Add(highByte);
			Pdu.Add(lowByte);

			return CreateFrame(slaveAddress, Pdu, sequenceNumber);
		}

		/// <summary>
		/// Converts each byte to two upper case hex characters, e.g. 0x3A gives '3', 'A'.
		/// </summary>
		public List<byte> TranslateToAscii(IEnumerable<byte> numbers)
		{
			List<byte> HexChars = new List<byte>();

			foreach (byte Number in numbers)
			{
				HexChars.AddRange(Number.ToString("X2").Select(c => (byte)c));
			}

			return HexChars;
		}

		/// <summary>
		/// Converts pairs of hex characters back to bytes; an odd or non-hex input throws FormatException.
		/// </summary>
		public List<byte> TranslateFromAscii(IEnumerable<byte> hexChars)
		{
			char[] Chars = hexChars.Select(b => (char)b).ToArray();

			if (Chars.Length % 2 != 0) { throw new FormatException("Modbus ASCII frames hold two hex characters per byte."); }

			List<byte> Numbers = new List<byte>();
			for (int i = 0; i < Chars.Length; i += 2)
			{
				Numbers.Add(Convert.ToByte(new string(Chars, i, 2), 16));
			}

			return Numbers;
		}

		/// <summary>
		/// Returns the value as two bytes, most significant first, as Modbus sends it.
		/// </summary>
		public byte[] GetBytes(ushort data)
		{
			return new[] { (byte)(data >> 8), (byte)(data & 0xFF) };
		}

		/// <summary>
		/// CRC-16 of the RTU frame (polynomial 0xA001, start 0xFFFF), low byte first as it is sent.
		/// </summary>
		public byte[] CalculateCrc(List<byte> data)
		{
			ushort Crc = 0xFFFF;

			foreach (byte Value in data)
			{
				Crc ^= Value;
				for (int i = 0; i < 8; i++)
				{
					Crc = (Crc & 0x0001) != 0 ? (ushort)((Crc >> 1) ^ 0xA001) : (ushort)(Crc >> 1);
				}
			}

			return new[] { (byte)(Crc & 0xFF), (byte)(Crc >> 8) };
		}

		/// <summary>
		/// LRC of the ASCII frame: the two's complement of the 8-bit sum of the bytes.
		/// </summary>
		public byte CalculateLrc(List<byte> data)
		{
			byte Sum = 0;

			foreach (byte Value in data)
			{
				Sum = (byte)(Sum + Value);
			}

			return (byte)(-Sum);
		}

		#endregion

		/// <summary>
		/// Returns the data of a reply: the register (or coil) bytes of a read, or the echoed address and
		/// value (4 bytes) of a write. Returns null when the frame is too short or its CRC/LRC is wrong.
		/// An exception reply throws ModbusGatewayTargetException (gateway codes 0x0A, 0x0B) or
		/// ModbusOperationException.
		/// </summary>
		/// <param name="response">The reply frame as received.</param>
		public byte[] GetDataFromResponse(byte[] response)
		{
			byte[] Pdu = GetPdu(response);

			if (Pdu == null || Pdu.Length < 2) { return null; }

			byte FunctionCode = Pdu[0];

			// The device sets the top bit of the function code and sends one exception code byte
			// instead of data.
			if ((FunctionCode & 0x80) != 0)
			{
				string Message = $"Modbus exception reply: function code {FunctionCode & 0x7F}, exception code {Pdu[1]}.";

				// Codes 0x0A and 0x0B come from a gateway that could not reach the device behind it.
				if (Pdu[1] == 0x0A || Pdu[1] == 0x0B) { throw new ModbusGatewayTargetException(Message); }

				throw new ModbusOperationException(Message);
			}

			if (FunctionCode == (byte)ModbusCommand.CoilWrite || FunctionCode == (byte)ModbusCommand.HoldingRegisterWrite)
			{
				return Pdu.Length < 5 ? null : Pdu.Skip(1).Take(4).ToArray();
			}

			// Reads carry a byte count and then that many data bytes.
			int ByteCount = Pdu[1];
			return Pdu.Length < 2 + ByteCount ? null : Pdu.Skip(2).Take(ByteCount).ToArray();
		}

		#endregion

		#region Private Methods

		/// <summary>
		/// Wraps a PDU (function code and data) in the frame of the connection type.
		/// </summary>
		private byte[] CreateFrame(byte slaveAddress, List<byte> pdu, ushort sequenceNumber)
		{
			List<byte> Frame = new List<byte>();

			switch (ConnectionType)
			{
				case ConnectionTypes.ModbusTcp:
					// MBAP header: transaction id, protocol id 0, length of the unit id and PDU.
					Frame.AddRange(GetBytes(sequenceNumber));
					Frame.AddRange(GetBytes(0));
					Frame.AddRange(GetBytes((ushort)(pdu.Count + 1)));
					Frame.Add(slaveAddress);
					Frame.AddRange(pdu);
					break;
				case ConnectionTypes.SerialModusAscii:
					List<byte> Message = new List<byte> { slaveAddress };
					Message.AddRange(pdu);
					Message.Add(CalculateLrc(Message));
					Frame.Add((byte)':');
					Frame.AddRange(TranslateToAscii(Message));
					Frame.Add((byte)'\r');
					Frame.Add((byte)'\n');
					break;
				default:
					Frame.Add(slaveAddress);
					Frame.AddRange(pdu);
					Frame.AddRange(CalculateCrc(Frame));
					break;
			}

			return Frame.ToArray();
		}

		/// <summary>
		/// Returns the wire address of a register number.
		/// </summary>
		private ushort GetAddress(ushort registerNumber)
		{
			return oneBasedRegisters ? (ushort)(registerNumber - 1) : registerNumber;
		}

		/// <summary>
		/// Takes the PDU out of a reply frame, checking the length, CRC or LRC of the frame.
		/// </summary>
		private byte[] GetPdu(byte[] response)
		{
			if (response == null) { return null; }

			switch (ConnectionType)
			{
				case ConnectionTypes.ModbusTcp:
					// 7 header bytes; the length field counts the unit id and the PDU.
					if (response.Length < 9) { return null; }
					int Length = (response[4] << 8) | response[5];
					if (Length < 2 || response.Length < 6 + Length) { return null; }
					return response.Skip(7).Take(Length - 1).ToArray();
				case ConnectionTypes.SerialModusAscii:
					string Text = new string(response.Select(b => (char)b).ToArray()).Trim();
					if (!Text.StartsWith(":") || Text.Length < 9) { return null; }
					List<byte> Message;
					try
					{
						Message = TranslateFromAscii(Text.Substring(1).Select(c => (byte)c));
					}
					catch (FormatException)
					{
						return null;
					}
					if (CalculateLrc(Message.Take(Message.Count - 1).ToList()) != Message.Last()) { return null; }
					return Message.Skip(1).Take(Message.Count - 2).ToArray();
				default:
					if (response.Length < 5) { return null; }
					List<byte> Body = response.Take(response.Length - 2).ToList();
					if (!CalculateCrc(Body).SequenceEqual(response.Skip(response.Length - 2))) { return null; }
					return Body.Skip(1).ToArray();
			}
		}

		#endregion

		#region Private Fields

		private readonly bool oneBasedRegisters;

		#endregion
	}
}
