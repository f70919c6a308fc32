using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using LORLEDOR.Core;

namespace LORLEDOR.Communication.IcpDas.Dcon.Concretes
{
    /// <summary>
    /// DCON over TCP: each command and reply is one line of ASCII ended by a carriage return, sent
    /// through a socket to a module or serial gateway ("IP Address", "Port", "Timeout" in ms).
    /// </summary>
    public class DconConnectionTcp : CommunicationConnection, IDconConnection
    {
        private readonly object connectionLock = new object();
        private TcpClient client;
        private NetworkStream stream;
        private string ipAddress;
        private int port;
        private int timeout = 1000;

        public override bool LoadConnection(ConnectionTypes type, IEnumerable<KeyValuePair<string, string>> settings)
        {
            IPAddress address = null;
            ushort tcpPort = 0;
            ushort tcpTimeout = 0;
            string name = null;
            Guid id = Guid.Empty;

            if (type != ConnectionTypes.TcpDcon)
            {
                return false;
            }

            foreach (var pair in settings)
            {
                switch (pair.Key.ToUpper())
                {
                    case "IPADDRESS":
                    case "IP ADDRESS":
                        IPAddress.TryParse(pair.Value, out address);
                        break;
                    case "PORT":
                        ushort.TryParse(pair.Value, out tcpPort);
                        break;
                    case "TIMEOUT":
                        ushort.TryParse(pair.Value, out tcpTimeout);
                        break;
                    case "NAME":
                        name = pair.Value;
                        break;
                    case "ID":
                        Guid.TryParse(pair.Value, out id);
                        break;
                }
            }

            if (address == null || tcpPort == 0)
            {
                return false;
            }

            this.ipAddress = address.ToString();
            this.port = tcpPort;
            this.timeout = tcpTimeout == 0 ? 1000 : tcpTimeout;

            this.ConnectionStructure.Name = name;
            this.ConnectionStructure.Id = id;
            this.ConnectionStructure.IPAddress = this.ipAddress;
            this.ConnectionStructure.Port = tcpPort.ToString();
            this.ConnectionStructure.ComPort = null;
            this.ConnectionStructure.ConnectionType = type;
            return true;
        }

        public override void Connect()
        {
            lock (this.connectionLock)
            {
                this.TerminateConnection();

                TcpClient newClient = new TcpClient();
                IAsyncResult result = newClient.BeginConnect(this.ipAddress, this.port, null, null);

                if (!result.AsyncWaitHandle.WaitOne(this.timeout * 2) || !newClient.Connected)
                {
                    newClient.Close();
                    throw new TimeoutException(string.Format("Error: Could not open a socket to IP: {0} on Port: {1}.", this.ipAddress, this.port));
                }

                newClient.EndConnect(result);
                this.client = newClient;
                this.stream = newClient.GetStream();
                this.stream.ReadTimeout = this.timeout;
                this.stream.WriteTimeout = this.timeout;
            }
        }

        public override void TerminateConnection()
        {
            lock (this.connectionLock)
            {
                try
                {
                    if (this.client != null)
                    {
                        this.client.Close();
                    }
                }
                catch (Exception)
                {
                }
                finally
                {
                    this.client = null;
                    this.stream = null;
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
                if (this.client == null)
                {
                    this.Connect();
                }

                string frame = command + (checksumEnabled ? DataUtility.CalculateChecksum(command) : string.Empty) + "\r";

                try
                {
                    byte[] bytes = Encoding.ASCII.GetBytes(frame);
                    this.stream.Write(bytes, 0, bytes.Length);

                    if (!expectReply)
                    {
                        return null;
                    }

                    StringBuilder reply = new StringBuilder();
                    int value;

                    while ((value = this.stream.ReadByte()) != '\r')
                    {
                        if (value < 0)
                        {
                            throw new IOException("The module closed the connection.");
                        }

                        reply.Append((char)value);
                    }

                    return checksumEnabled ? DataUtility.RemoveChecksum(reply.ToString()) : reply.ToString();
                }
                catch (IOException e)
                {
                    // A silent module and a dropped link both end the exchange; the next command
                    // opens a new socket.
                    this.TerminateConnection();
                    throw new TimeoutException(string.Format("A Timeout occured while waiting for a reply to \"{0}\" from {1}:{2}.", command, this.ipAddress, this.port), e);
                }
            }
        }
    }
}
