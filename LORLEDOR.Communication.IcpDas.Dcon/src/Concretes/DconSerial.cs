using System;
using System.Collections.Generic;
using System.IO.Ports;
using LORLEDOR.Core;

namespace LORLEDOR.Communication.IcpDas.Dcon.Concretes
{
    /// <summary>
    /// DCON over a serial port (RS-485): each command and reply is one line of ASCII ended by a
    /// carriage return. Defaults: 9600 baud, 8 data bits, no parity, one stop bit.
    /// </summary>
    public class DconSerial : CommunicationConnection, IDconConnection
    {
        private readonly object connectionLock = new object();
        private SerialPort serialPort;

        public override bool LoadConnection(ConnectionTypes type, IEnumerable<KeyValuePair<string, string>> settings)
        {
            if (type != ConnectionTypes.SerialDcon)
            {
                return false;
            }

            string comPort = null;
            string name = null;
            Guid id = Guid.Empty;
            int baudRate = 9600;
            int dataBits = 8;
            int timeout = 1000;
            Parity parity = Parity.None;
            StopBits stopBits = StopBits.One;

            foreach (var setting in settings)
            {
                switch (setting.Key.ToUpper())
                {
                    case "COM PORT":
                        comPort = setting.Value;
                        break;
                    case "BAUD RATE":
                        if (!int.TryParse(setting.Value, out baudRate)) { baudRate = 9600; }
                        break;
                    case "DATA BITS":
                        if (!int.TryParse(setting.Value, out dataBits)) { dataBits = 8; }
                        break;
                    case "PARITY":
                        if (!Enum.TryParse(setting.Value, true, out parity)) { parity = Parity.None; }
                        break;
                    case "STOP BITS":
                        if (!Enum.TryParse(setting.Value, true, out stopBits)) { stopBits = StopBits.One; }
                        break;
                    case "TIMEOUT":
                        if (!int.TryParse(setting.Value, out timeout)) { timeout = 1000; }
                        break;
                    case "NAME":
                        name = setting.Value;
                        break;
                    case "ID":
                        Guid.TryParse(setting.Value, out id);
                        break;
                }
            }

            if (string.IsNullOrEmpty(comPort))
            {
                return false;
            }

            this.ConnectionStructure.Name = name;
            this.ConnectionStructure.Id = id;
            this.ConnectionStructure.IPAddress = null;
            this.ConnectionStructure.Port = null;
            this.ConnectionStructure.ComPort = comPort;
            this.ConnectionStructure.ConnectionType = type;

            lock (this.connectionLock)
            {
                this.TerminateConnection();
                this.serialPort = new SerialPort(comPort, baudRate, parity, dataBits, stopBits)
                {
                    NewLine = "\r",
                    ReadTimeout = timeout,
                    WriteTimeout = timeout,
                };
            }

            return true;
        }

        public override void Connect()
        {
            lock (this.connectionLock)
            {
                if (!this.serialPort.IsOpen)
                {
                    this.serialPort.Open();
                }
            }
        }

        public override void TerminateConnection()
        {
            lock (this.connectionLock)
            {
                try
                {
                    if (this.serialPort != null && this.serialPort.IsOpen)
                    {
                        this.serialPort.Close();
                    }
                }
                catch (Exception)
                {
                }
            }
        }

        public override void Dispose()
        {
            try
            {
                this.TerminateConnection();
                this.queueManager.Dispose();
            }
            catch
            {
            }
        }

        public string Send(string command, bool checksumEnabled, bool expectReply = true)
        {
            lock (this.connectionLock)
            {
                this.Connect();
                this.serialPort.DiscardInBuffer();
                this.serialPort.Write(command + (checksumEnabled ? DataUtility.CalculateChecksum(command) : string.Empty) + "\r");

                if (!expectReply)
                {
                    return null;
                }

                // ReadLine throws TimeoutException when the module stays silent.
                string reply = this.serialPort.ReadLine();
                return checksumEnabled ? DataUtility.RemoveChecksum(reply) : reply;
            }
        }
    }
}
