using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Linq;
using System.Threading;
using LORLEDOR.Core;

namespace LORLEDOR.Communication.Modbus
{
	/// <summary>
	/// Represents a connection to a Modbus serial network.
	/// </summary>
	public class ModbusSerial : CommunicationConnection, IModbusConnection
	{
		#region Public Constructors

		/// <summary>
		/// Returns an instance of a Modbus serial connection.
		/// </summary>
		public ModbusSerial() { }

		#endregion



		#region Public Methods

		/// <summary>
		/// Load the connection with a serial port technical setting set and the rest of the relevant connection identification data.
		/// </summary>
		/// <param name="type">The type of Modbus serial connection to configure.  Guards against settings set that are serial but require connection over a network (like ethernet).</param>
		/// <param name="settings">The key value pair set of relevant settings to load for the connection.</param>
		/// <returns>Returns true if the settings were loaded; false otherwise.</returns>
		public override bool LoadConnection(ConnectionTypes type, IEnumerable<KeyValuePair<string, string>> settings)
		{
			bool ConnectionLoaded = false;

			// Only the two serial Modbus types are accepted; anything else returns false and
			// changes nothing.
			bool IsSerial = type == ConnectionTypes.SerialModusRtu || type == ConnectionTypes.SerialModusAscii;

			if (!IsSerial)
			{
				return ConnectionLoaded;
			}

			KeyValuePair<string, string>[] LocalSettings = settings.ToArray();

			int BaudRate = DefaultBaudRate;
			Parity Parity = DefaultParity;
			int DataBits = DefaultDataBits;
			StopBits StopBits = DefaultStopBits;
			int WriteTimeOut = DefaultWriteTimeOut;

			string ComPort = null;
			string Name = null;
			Guid Id = new Guid();

			// Keys match case-insensitively through ToUpper, and a later duplicate key overwrites
			// an earlier one. TryParse zeroes its out argument on failure, so each default is
			// restored explicitly.
			foreach (KeyValuePair<string, string> Setting in settings)
			{
				if (Setting.Key.ToUpper() == "COM PORT") { ComPort = Setting.Value; }
				if (Setting.Key.ToUpper() == "BAUD RATE") { if (!int.TryParse(Setting.Value, out BaudRate)) { BaudRate = DefaultBaudRate; } }
				if (Setting.Key.ToUpper() == "PARITY") { if (!Enum.TryParse(Setting.Value, true, out Parity)) { Parity = DefaultParity; } }
				if (Setting.Key.ToUpper() == "STOP BITS") { if (!Enum.TryParse(Setting.Value, true, out StopBits)) { StopBits = DefaultStopBits; } }
				if (Setting.Key.ToUpper() == "DATA BITS") { if (!int.TryParse(Setting.Value, out DataBits)) { DataBits = DefaultDataBits; } }
				if (Setting.Key.ToUpper() == "WRITE TIMEOUT") { if (!int.TryParse(Setting.Value, out WriteTimeOut)) { WriteTimeOut = DefaultWriteTimeOut; } }
				if (Setting.Key.ToUpper() == "NAME") { Name = Setting.Value; }
				if (Setting.Key.ToUpper() == "ID") { Guid.TryParse(Setting.Value, out Id); }
			}

			// Without a COM port nothing is stored and false is returned, even if other settings
			// parsed.
			if (!string.IsNullOrEmpty(ComPort))
			{
				ConnectionLoaded = true;
				this.ConnectionStructure.Name = Name;
				this.ConnectionStructure.Id = Id;
				this.ConnectionStructure.IPAddress = null;
				this.ConnectionStructure.Port = null;
				this.ConnectionStructure.ComPort = ComPort;
				this.ConnectionStructure.ConnectionType = type;

				modbusUtility = new ModbusUtility(this.ConnectionStructure.ConnectionType, true);

				// The silence between RTU packets, in milliseconds: the time of four characters of 8 bits each at the given baud rate, plus one.
				RTUSilence = (int)(8.0 / (BaudRate / 1000.0) * 4.0 + 1);

				lock (connectionLock)
				{
					// The port is replaced under connectionLock so it cannot be swapped while a
					// transfer holds the lock.
					this.serialPort = new SerialPort(ComPort, BaudRate, Parity, DataBits, StopBits);
					this.serialPort.WriteTimeout = serialTimeout;

					// Verify the port is closed prior to trying to open it... don't want to get an "unauthorized access" error.
					if (this.serialPort.IsOpen)
					{
						this.serialPort.Close();
					}
				}
			}

			return ConnectionLoaded;
		}

		public override void TerminateConnection()
		{
			lock (connectionLock)
			{
				try
				{
					// Errors while closing are swallowed so Dispose can go on to release the queue
					// manager.
					if (serialPort.IsOpen)
					{
						serialPort.Close();
					}
				}
				catch (Exception) { } // Ignore it
			}
		}

		/// <summary>
		/// Reads from one or more registers modbuss expects - 16 bit register numbers.
		/// </summary>
		/// <param name="command">The read command to apply.</param>
		/// <param name="devAddress">The device address we're reading from.</param>
		/// <param name="regAddress">The register address we're reading from.</param>
		/// <param name="count">The number of registers to read.</param>
		/// <returns>Returns an array of bytes read from the register(s) requested.</returns>
		public byte[] ReadRegisters(ModbusCommand command, byte devAddress, ushort regAddress, ushort count)
		{
			byte[] Packet = modbusUtility.CreateReadPacket(command, devAddress, regAddress, count, 0);
			byte[] ReturnedData = ReadData(Packet);
			return modbusUtility.GetDataFromResponse(ReturnedData);
		}

		public byte[] ReadRegisters(ModbusCommand command, byte devAddress, ushort regAddress, ushort count, bool firstContact)
		{
			byte[] Packet = modbusUtility.CreateReadPacket(command, devAddress, regAddress, count, 0);
			byte[] ReturnedData = ReadData(Packet);
			return modbusUtility.GetDataFromResponse(ReturnedData);

		}

		/// <summary>
		/// Transmit a single ushort, converted to two bytes, for writing to the controller.
		/// </summary>
		/// <param name="command">The write command to apply.</param>
		/// <param name="devAddress">The device address of the device we're trying to write to on the Modbus.</param>
		/// <param name="regAddress">The register address we're writing to.</param>
		/// <param name="data">The 16 bit value to write to the given register on the given device.</param>
		public byte[] WriteRegister(ModbusCommand command, byte devAddress, ushort regAddress, ushort data)
		{
			byte[] DataBytes = modbusUtility.GetBytes(data);
			return WriteRegister(command, devAddress, regAddress, DataBytes[0], DataBytes[1]);
		}

		/// <summary>
		/// Transmit a specific value to a specific address once we know we're talking to the right controller on the Modbus.
		/// </summary>
		/// <param name="command">The write command to apply.</param>
		/// <param name="devAddress">The device address of the device we're trying to write to on the Modbus.</param>
		/// <param name="regAddress">The register address we're writing to.</param>
		/// <param name="firstByte">The byte that defines the most significant 8 bits of the 16-bit register number.</param>
		/// <param name="secondByte">The byte that defines the least significant 8 bits of the 16-bit register number.</param>
		public byte[] WriteRegister(ModbusCommand command, byte devAddress, ushort regAddress, byte firstByte, byte secondByte)
		{
			byte[] Packet = modbusUtility.CreateWritePacket(command, devAddress, regAddress, firstByte, secondByte, 0);
			byte[] ReturnedData = ReadData(Packet);
			return modbusUtility.GetDataFromResponse(ReturnedData);
		}

		/// <summary>
		/// Establish serial communication.
		/// </summary>
		public override void Connect()
		{
			lock (connectionLock)
			{
				if (!serialPort.IsOpen)
				{
					serialPort.Open();
				}
			}
		}

		/// <summary>
		/// Ensure proper resource closure and memory release.
		/// </summary>
		public override void Dispose()
		{
			// TerminateConnection takes connectionLock inside this lock, so a transfer in progress
			// finishes before the port is closed.
			lock (disposeLock)
			{
				try
				{
					TerminateConnection();

					queueManager.Dispose();
				}
				catch (Exception) { } // Ignore it
			}
		}

		#endregion

		#region Protected Methods

		protected byte[] ReadData(IEnumerable<byte> transmissionPacket)
		{
			try
			{
				lock (connectionLock)
				{
					// Open, write, read and close all happen under one lock, so requests from
					// different threads cannot interleave on the line.
					Connect();
					// The packet is enumerated twice, once for the bytes and once for the count.
					serialPort.Write(transmissionPacket.ToArray(), 0, transmissionPacket.Count());
					List<byte> ReturnData = GetResponse();
					serialPort.Close();

					return ReturnData.ToArray();
				}
			}
			catch (Exception)
			{
				lock (connectionLock)
				{
					// The lock is taken again because the first one was released when the
					// exception left its block. The port is closed and the original exception is
					// rethrown.
					serialPort.Close();
					throw;
				}
			}
		}

		#endregion

		#region Private Methods

		private List<byte> GetResponse()
		{
			ConnectionTypes ConnectionType = this.ConnectionStructure.ConnectionType;

			bool RecvData = true;

			List<byte> Response = new List<byte>();
			byte[] Received;

			int NumBytes = 0;
			int Count = 0;

			serialPort.ReadTimeout = serialTimeout;
			while (RecvData)
			{
				Count++;

				// The first read waits for a single byte, up to ReadTimeout, for the reply to
				// begin; later reads take whatever is already buffered. No reply at all throws
				// TimeoutException.
				NumBytes = Count == 1 ? 1 : serialPort.BytesToRead;
				Received = new byte[NumBytes];

				serialPort.Read(Received, 0, NumBytes);
				Response.AddRange(Received);
				// Reading ends at the first pause with nothing new buffered, so a reply with a gap
				// longer than serialPause (50 ms) is cut short.
				Thread.Sleep(serialPause);

				if (serialPort.BytesToRead < 1)
				{
					RecvData = false;
				}
			}

			return Response;
		}

		#endregion



		#region Private Fields

		/// <summary>
		/// The defaults below are used when a setting is missing or its value fails to parse.
		/// </summary>
		private const int DefaultBaudRate = 19200;

		private const Parity DefaultParity = Parity.None;

		private const int DefaultDataBits = 8;

		private const StopBits DefaultStopBits = StopBits.One;

		private const int DefaultWriteTimeOut = 1000;

		private ModbusUtility modbusUtility;

		private readonly object connectionLock = new object();

		private readonly object disposeLock = new object();

		private int RTUSilence = 0;

		private SerialPort serialPort = new SerialPort();

		private int serialPause = 50;

		private int serialTimeout = 1250;

		#endregion
	}
}
