/*
 * Implements a Modbus TCP connection. LoadConnection turns key/value settings into an address,
 * port and timeout, and the read and write methods build packets with ModbusUtility and exchange
 * them over one socket that is opened on demand. The socket is written once and read once per
 * request. A failed-slave list blocks a slave address for 1250 ms after a failed exchange, and an
 * entry for address 0, added when connecting fails, blocks every address. Queued reads take a Guid
 * ticket that SendMessage must consume, and blocking a slave drops its tickets, so callers already
 * waiting fail without touching the socket.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;
using System.Threading;
using System.Threading.Tasks;
using System.Xml;
using LORLEDOR.Core;

namespace LORLEDOR.Communication.Modbus
{
    [DataContract]
    public class ModbusConnectionTcp : CommunicationConnection, IModbusConnection
    {
        /// <summary>
        /// connectionLock serializes all socket traffic and teardown. socketLock pairs Monitor.Wait
        /// with PulseAll for the asynchronous connect. slaveLock guards failedSlaveList and
        /// queueList. C# locks are reentrant, so the nested acquisitions in SendMessage, ReadData
        /// and TerminateConnection do not deadlock on one thread.
        /// </summary>
        private readonly object connectionLock = new object();
        private readonly object socketLock = new object();
        private readonly object disposeLock = new object();
        private readonly object slaveLock = new object();
        private readonly object sequenceLock = new object();
        /// <summary>
        /// The receive buffer is shared by every request. It is cleared before each exchange, and
        /// responses are copied out with Take, so callers never hold the buffer itself.
        /// </summary>
        private readonly byte[] tcpSynClBuffer = new byte[2048];
        private ConnectionSettings settings;
        private Socket tcpSynCl;
        private bool connected;
        private ushort sequenceNumber;
        private ModbusUtility modbusUtility;
        /// <summary>
        /// Each entry pairs a slave address with the time its block expires. Address 0 stands for
        /// the whole connection.
        /// </summary>
        private IList<KeyValuePair<int, DateTime>> failedSlaveList = new List<KeyValuePair<int, DateTime>>();
        /// <summary>
        /// Each entry pairs the ticket of a pending queued read with its slave address.
        /// </summary>
        private IList<KeyValuePair<Guid, int>> queueList = new List<KeyValuePair<Guid, int>>();

        /// <summary>
        /// Returns false for any type other than ModbusTcp, or when no parsable IP address or
        /// non-zero port is given. Keys are matched case-insensitively and unknown keys are
        /// ignored.
        /// </summary>
        public override bool LoadConnection(ConnectionTypes type, IEnumerable<KeyValuePair<string, string>> settings)
        {
            var result = false;
            System.Net.IPAddress ipAddress = null;
            UInt16 port = 0;
            UInt16 timeout = 0;
            var name = default(string);
            var id = default(Guid);

            if (type != ConnectionTypes.ModbusTcp) return result;
            foreach (var pair in settings)
            {
                switch (pair.Key.ToUpper())
                {
                    case "IPADDRESS":
                    case "IP ADDRESS":
                        // TryParse writes its default on failure, so a later duplicate key with a
                        // bad value resets an earlier good one: a valid "IP Address" followed by
                        // an invalid "ipaddress" leaves ipAddress null and the load fails.
                        IPAddress.TryParse(pair.Value, out ipAddress);
                        break;
                    case "PORT":
                        UInt16.TryParse(pair.Value, out port);
                        break;
                    case "TIMEOUT":
                        UInt16.TryParse(pair.Value, out timeout);
                        break;
                    case "NAME":
                        name = pair.Value;
                        break;
                    case "ID":
                        Guid.TryParse(pair.Value, out id);
                        break;
                }
            }

            if (ipAddress == null || port == 0) return result;
            this.settings = new ConnectionSettings
            {
                IP = ipAddress.ToString(),
                Port = port,
                Timeout = (timeout == 0 ? (ushort) 2000 : timeout)
            };
            ConnectionStructure.Name = name; 
            ConnectionStructure.Id = id;
            ConnectionStructure.IPAddress = ipAddress.ToString();
            ConnectionStructure.Port = port.ToString();
            ConnectionStructure.ComPort = null;
            ConnectionStructure.ConnectionType = type;

            modbusUtility = new ModbusUtility(ConnectionStructure.ConnectionType, true);
            result = true;
            return result;
        }

        // override from base

        public override void TerminateConnection()
        {
            // Clears connected and discards the socket. Shutdown or close errors are swallowed,
            // and the finally block nulls the socket even on the early return for an unbound
            // socket, so the next send reconnects.
            lock (connectionLock)
            {
                try
                {
                    connected = false;
                    if (tcpSynCl == null || !tcpSynCl.IsBound) return;
                    tcpSynCl.Shutdown(SocketShutdown.Both);
                    tcpSynCl.Close();
                    tcpSynCl.Dispose();
                }
                catch (Exception)
                {
                }
                finally
                {
                    tcpSynCl = null;
                }
            }
        }

        // implement IModbusConnection

        public byte[] ReadRegisters(ModbusCommand command, byte devAddress, UInt16 address, UInt16 count, bool firstContacted = false)
        {
            // The ticket links this call to its queue entry. If the slave is blocked before or
            // while this call waits for the connection, it fails with a TimeoutException instead
            // of sending.
            var queueId = Guid.NewGuid();

            lock (slaveLock)
            {
                var slaveAddret = (int)devAddress;
                if (AddressInFailedList(slaveAddret))
                {
                    throw new TimeoutException(
                        $"A Timeout occured while trying to connect to the device at slave address {slaveAddret} on connection {settings.IP}:{settings.Port}.");
                }
                queueList.Add(new KeyValuePair<Guid, int>(queueId, slaveAddret));
            }

            var readPacket = modbusUtility.CreateReadPacket(command, devAddress, address, count, 0);
            
            var response = SendMessage(queueId, readPacket, devAddress, firstContacted);
            var data = modbusUtility.GetDataFromResponse(response);

            // Register reads must return two bytes per register, so count 3 needs 6 bytes.
            // ReadCoils is exempt because coils are packed eight to a byte.
            if (data == null || (data.Length != (2 * count) && command != ModbusCommand.ReadCoils))
                throw new Exception("Modbus Packet Exception: Packet was malformed, the response length did not match the write request.");
            return data;
        }

        /// <summary>
        /// Unqueued read. It skips the ticket and failed-list checks and uses the SendMessage
        /// overload that does not block slaves.
        /// </summary>
        public byte[] ReadRegisters(ModbusCommand command, byte devAddress, UInt16 address, UInt16 count)
        {
            var readPacket = modbusUtility.CreateReadPacket(command, devAddress, address, count, 0);
            var response = SendMessage(readPacket);
            var data = modbusUtility.GetDataFromResponse(response);

            if (data == null || (data.Length != (2 * count) && command != ModbusCommand.ReadCoils))
                throw new Exception("Modbus Packet Exception: Packet was malformed, the response length did not match the write request.");
            return data;
        }

        public byte[] WriteRegister(ModbusCommand command, byte devAddress, UInt16 address, UInt16 data)
        {
            // BitConverter uses machine byte order. On a little-endian machine, 0x1234 gives
            // {0x34, 0x12}, so firstByte is 0x12 and secondByte is 0x34.
            var dataBytes = BitConverter.GetBytes(data);
            return WriteRegister(command, devAddress, address, dataBytes[1], dataBytes[0]);
        }

        public byte[] WriteRegister(ModbusCommand command, byte devAddress, UInt16 address, byte firstByte, byte secondByte)
        {
            var writePacket = modbusUtility.CreateWritePacket(command, devAddress, address, firstByte, secondByte, 0);
            var response = SendMessage(writePacket);
            var data = modbusUtility.GetDataFromResponse(response);

            // Only a four-byte payload is accepted as a write response.
            if (data == null || data.Length != 4)
                throw new Exception("Modbus Packet Exception: Packet was malformed, the response length did not match the write request.");
            return data;
        }

        // implement IConnect

        public override void Connect()
        {
            // While a connection-wide block is active, this returns without creating a socket, and
            // the callers' second null check then throws.
            if (AddressInFailedList(0)) return;
            
            var ipAddress = IPAddress.Parse(settings.IP);

            tcpSynCl = new Socket(ipAddress.AddressFamily, SocketType.Stream, ProtocolType.Tcp);
            var remoteEp = new IPEndPoint(ipAddress, settings.Port);

            // set options
            tcpSynCl.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.SendTimeout, settings.Timeout);
            tcpSynCl.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReceiveTimeout, settings.Timeout);
            tcpSynCl.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.Debug, 1);

            // connect
            lock (socketLock)
            {
                // socketLock is held from BeginConnect until Wait releases it. ConnectCallback
                // needs the same lock to pulse, so its signal cannot arrive before this thread is
                // waiting. The wait gives up after 2500 ms.
                tcpSynCl.BeginConnect(remoteEp, ConnectCallback, tcpSynCl);
                Monitor.Wait(socketLock, 2500);
            }

            // handle result
            if (!connected)
            {
                // A failed connect drops the socket and blocks address 0, so every slave fails
                // fast for the next 1250 ms instead of each one retrying the connect.
                TerminateConnection();
                lock (slaveLock) AddAddressToFailedList(0);
                throw new TimeoutException(string.Format("Error: Could not open a socket to IP: {0} on Port: {1}.", settings.IP, settings.Port));
            }
        }
        
        // implement IDisposable

        public override void Dispose()
        {
            // Termination and disposal errors are swallowed. The socket and connected flag are
            // reset afterwards either way.
            lock (disposeLock)
            {
                try
                {
                    TerminateConnection();
                    queueManager.Dispose();
                }
                catch
                {
                }
                tcpSynCl = null;
                connected = false;
            }
        }
        
        // internal
        
        /// <summary>
        /// Adds the passed slave address to the failed list. A Timeout
        /// for 1250 milliseconds for that Address.
        /// </summary>
        /// <param name="slaveAddress"></param>
        protected void AddAddressToFailedList(int slaveAddress)
        {
            // Replaces any entry for this address and prunes expired ones, so each address has at
            // most one entry. For a failure at time t, the address is blocked until t + 1250 ms.
            // Tickets for this slave are dropped too, so queued reads waiting on connectionLock
            // fail when they reach SendMessage.
            lock (slaveLock)
            {
                var current = DateTime.Now;
                var newVal = new KeyValuePair<int, DateTime>(slaveAddress, current.AddMilliseconds(1250.0));
                var removals =
                    failedSlaveList.Where(i => i.Key == slaveAddress
                                                            || i.Value < current).ToArray();
                var removeQueueIds =
                    queueList.Where(i => i.Value == slaveAddress).ToArray();
                foreach(var rem in removals) 
                    failedSlaveList.Remove(rem);
                failedSlaveList.Add(newVal);
                foreach (var rem in removeQueueIds)
                    queueList.Remove(rem);
            }
        }

        /// <summary>
        /// Checks to see if the passed slave address is failed or not.
        /// </summary>
        /// <param name="slaveAddress"></param>
        /// <returns></returns>
        protected bool AddressInFailedList(int slaveAddress)
        {
            lock (slaveLock)
            {
                // An active entry for address 0 matches every address. Expired entries are ignored
                // here and removed only by the next AddAddressToFailedList.
                return failedSlaveList.Any(i => (i.Key == slaveAddress || i.Key == 0) && DateTime.Now < i.Value);
            }
        }

        /// <summary>
        /// Removes the passed slave address from the failed list.
        /// </summary>
        /// <param name="slaveAddress"></param>
        protected void RemoveAddressFromFailedList(int slaveAddress)
        {
            lock (slaveLock)
            {
                // FirstOrDefault yields (0, DateTime.MinValue) when nothing matches, which is why
                // the result is compared to the default before removing.
                var remVal = failedSlaveList.FirstOrDefault(i => i.Key == slaveAddress);
                if (!remVal.Equals(default(KeyValuePair<int, DateTime>))) failedSlaveList.Remove(remVal);
            }
        }

        protected byte[] SendMessage(Guid queueId, IEnumerable<Byte> transmissionPacket, int slaveAddress, bool firstContact = false)
        {
            // For queued reads, the ticket is removed and checked under slaveLock. A missing
            // ticket means AddAddressToFailedList dropped it after a failure on this slave. With
            // firstContact the check is skipped and the ticket stays in queueList.
            lock (connectionLock) // only used, one connection per one device at a time
            {
                var slave = slaveAddress;
                if (!firstContact)
                {
                    lock (slaveLock)
                    {
                        var queueItem = queueList.FirstOrDefault(i => i.Key.Equals(queueId));
                        var validItem = !queueItem.Equals(default(KeyValuePair<Guid, int>));
                        if (validItem) queueList.Remove(queueItem);
                        if (AddressInFailedList(slave) || !validItem)
                        {
                            throw new TimeoutException(
                                $"A Timeout occured while trying to connect to the device at slave address {slave} on connection {settings.IP}:{settings.Port}.");
                        }
                    }
                }

                // retrieve the data
                Array.Clear(tcpSynClBuffer, 0, tcpSynClBuffer.Length);
                
                // The socket is created lazily. Connect can return without one while address 0 is
                // blocked, hence the second check.
                if (tcpSynCl == null)
                {
                    Connect();
                    if (tcpSynCl == null)
                        throw new TimeoutException(string.Format("A Timeout occured while trying to make a connection to {0}:{1}.", settings.IP, settings.Port));
                }

                byte[] data = null;
                try
                {
                    data = ReadData(queueId, transmissionPacket, slave);
                }
                catch (Exception) // connection failure and connect failed.
                {
                    try
                    {
                        // On first contact a failure returns null without blocking the slave or
                        // dropping the socket.
                        if (firstContact) return data;
                        lock (slaveLock) // lock while we change the network connection.
                        {
                            // Otherwise the socket is dropped and the slave is blocked for 1250
                            // ms, and the original exception is rethrown after cleanup, even if
                            // cleanup itself fails.
                            TerminateConnection();
                            // force failure of whole connection until timeout for this slave addr.
                            AddAddressToFailedList(slave);
                        }
                        // kill the connection as we timed-out
                        // try to clean everything
                    }
                    catch
                    {
                    }
                    // rethrow exception
                    throw;
                }
                
                return data;
            }
        }

        protected byte[] ReadData(Guid queueId, IEnumerable<Byte> transmissionPacket, int slaveAddress)
        {
            lock (connectionLock) // only used, one connection per one device at a time
            {
                // send 
                var portPacket = transmissionPacket.ToArray();
                // One Send and one Receive make up an exchange. Whatever that single Receive
                // returns is treated as the whole response.
                tcpSynCl.Send(portPacket, 0, portPacket.Length, SocketFlags.None);

                // receive
                int bytes = tcpSynCl.Receive(tcpSynClBuffer, 0, tcpSynClBuffer.Length, SocketFlags.None);
                // Fewer than 9 bytes cannot hold the 7-byte Modbus TCP header plus a function code
                // and one more byte, so such a reply is rejected.
                if (bytes < 9)
                    throw new Exception("Modbus Packet Exception: Packet was malformed, did not contain an enough data for the prefix.");
                return tcpSynClBuffer.Take(bytes).ToArray();
            }
        }

        protected byte[] SendMessage(byte[] message)
        {
            // Unqueued exchange. A failure closes and nulls the socket and clears connected, but
            // adds nothing to the failed list.
            lock(connectionLock) // only used, one connection per one device at a time
            { 
                // retrieve the data
                Array.Clear(tcpSynClBuffer, 0, tcpSynClBuffer.Length);

                if (tcpSynCl == null)
                {
                    Connect();
                    if (tcpSynCl == null)
                        throw new TimeoutException(string.Format("A Timeout occured while trying to make a connection to {0}:{1}.", settings.IP, settings.Port));
                }

                int bytes;
                try
                {
                    tcpSynCl.Send(message, 0, message.Length, SocketFlags.None);
                    bytes = tcpSynCl.Receive(tcpSynClBuffer, 0, tcpSynClBuffer.Length, SocketFlags.None);
                }
                catch (Exception) // connection failure and connect failed
                {
                    try
                    {
                        tcpSynCl.Close();        // dispose the socket we clean up any managed resources.
                        tcpSynCl.Dispose();      // dispose unmanaged resources
                        // The sleep runs on a separate task that is not awaited, so this method
                        // does not wait the 750 ms.
                        Task.Factory.StartNew(() => Thread.Sleep(750));
                        connected = false;
                    }
                    catch
                    {
                        // do nothing we are throwing the original exception
                    }
                    tcpSynCl = null;
                    throw;
                }

                if (bytes < 9)
                    throw new Exception("Modbus Packet Exception: Packet was malformed, did not contain an enough data for the prefix.");
                return tcpSynClBuffer.Take(bytes).ToArray();
            }
        }

        /// <summary>
        /// The frame is numBytes + 11 bytes long. Bytes 2 and 3, the protocol identifier, stay
        /// zero, and data after byte 12 is left for the caller. For two registers with numBytes 6,
        /// the frame is 17 bytes, the length field is 11 and the byte count is 4.
        /// </summary>
        private static byte[] CreateWriteHeader(UInt16 id,
                                                byte slaveAddress,
                                                UInt16 startAddress,
                                                UInt16 numData,
                                                UInt16 numBytes,
                                                byte function)
        {
            // function 15: Write Coils
            // function 16: Write Registers
            var frame = new byte[numBytes + 11];   // number of bytes of the whole frame

            // first to bytes are the transaction identifier
            byte[] toIdBytes = BitConverter.GetBytes(IPAddress.HostToNetworkOrder((Int16)id));
            // HostToNetworkOrder followed by GetBytes yields big-endian bytes on either host byte
            // order. Casting a ushort above 32767 to Int16 keeps the bit pattern, so 40000 is
            // still sent as 0x9C 0x40.
            frame[0] = toIdBytes[0];
            frame[1] = toIdBytes[1];

            // bytes 5 and 6 and the number of bytes in the following data plus 5
            toIdBytes = BitConverter.GetBytes(IPAddress.HostToNetworkOrder((Int16)(5 + numBytes)));
            frame[4] = toIdBytes[0];
            frame[5] = toIdBytes[1];

            // slave address
            frame[6] = slaveAddress;

            // function
            frame[7] = function;

            // set starting address
            toIdBytes = BitConverter.GetBytes(IPAddress.HostToNetworkOrder((Int16)startAddress));
            frame[8] = toIdBytes[0];
            frame[9] = toIdBytes[1];

            // Only the multiple-write functions 15 and 16 and above get a quantity field and a
            // byte count.
            if (function >= 15)
            {
                // number of data
                toIdBytes = BitConverter.GetBytes(IPAddress.HostToNetworkOrder((Int16)numData));
                frame[10] = toIdBytes[0];
                frame[11] = toIdBytes[1];

                // number of bytes
                frame[12] = (byte)(numBytes - 2);
            }
            return frame;
        }

        /// <summary>
        /// A read request is always 12 bytes: a 6-byte header, unit, function, start address and
        /// quantity. Bytes 2 to 4 stay zero, so the length field reads 6.
        /// </summary>
        private byte[] CreateReadHeader(UInt16 id, byte slaveAddress, UInt16 startAddress, UInt16 length, byte function)
        {
            var frame = new byte[12];

            // transaction identifier
            byte[] tid = BitConverter.GetBytes(IPAddress.HostToNetworkOrder((Int16)id));
            frame[0] = tid[0];
            frame[1] = tid[1];

            // length = number of remaining bytes in the frame
            frame[5] = 6;

            // slave address
            frame[6] = slaveAddress;

            // function
            frame[7] = function;

            // starting address
            var startAddressBytes = BitConverter.GetBytes(IPAddress.HostToNetworkOrder((Int16)startAddress));
            frame[8] = startAddressBytes[0];
            frame[9] = startAddressBytes[1];

            // quantity
            var quantityBytes = BitConverter.GetBytes(IPAddress.HostToNetworkOrder((Int16)length));
            frame[10] = quantityBytes[0];
            frame[11] = quantityBytes[1];

            return frame;
        }

        /// <summary>
        /// Runs when the connect completes. The pulse is in finally, so Connect wakes on success
        /// and on failure alike and reads the connected flag.
        /// </summary>
        private void ConnectCallback(IAsyncResult result)
        {
            try
            {
                var aSync = (Socket)result.AsyncState;
                aSync.EndConnect(result);
                connected = true;
            }
            catch (Exception)
            {
                connected = false;
            }
            finally
            {
                lock (socketLock)
                {
                    Monitor.PulseAll(socketLock);
                }
            }
        }

        /// <summary>
        /// returns the sequence number atomicly and increments it.
        /// </summary>
        /// <returns></returns>
        private UInt16 GetSequenceNumber()
        {
            // Returns the current value and then increments it. After 65535 the next value is 0.
            UInt16 ret;
            lock (sequenceLock)
            {
                ret = sequenceNumber;
                sequenceNumber = (UInt16)(sequenceNumber + 1);
            }
            return ret;
        }

        /// <summary>
        /// Serialized with DataContractSerializer under the contract name ModbusTCPSettings.
        /// </summary>
        [DataContract(Name = "ModbusTCPSettings")]
        class ConnectionSettings
        {
            [DataMember]
            public string IP { get; set; }

            [DataMember]
            public ushort Port { get; set; }

            [DataMember]
            public ushort Timeout { get; set; }

            public static ConnectionSettings Load(XmlReader settings)
            {
                var reader = settings;
                // Because of the as cast, Load yields null when the deserialized object is not a
                // ConnectionSettings.
                var result = Serializer.ReadObject(reader) as ConnectionSettings;
                return result;
            }

            // retreive the memory stream

            public MemoryStream GetMemoryStream()
            {
                var ms = new MemoryStream();
                Serializer.WriteObject(ms, this);
                // The stream is rewound so the caller reads the serialized settings from the
                // start.
                ms.Seek(0L, SeekOrigin.Begin);
                return ms;
            }

            /// <summary>
            /// One static serializer is shared by Load and GetMemoryStream. Static field
            /// initializers run before the class is first used, so it exists before either method
            /// runs.
            /// </summary>
            private static readonly DataContractSerializer Serializer = new DataContractSerializer(typeof(ConnectionSettings));
        }
    }
}
