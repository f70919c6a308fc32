/*
 * Carries JSON messages over a serial port using control characters. An EndCommunicationDelimiter
 * line ends a session and a StartCommunicationDelimiter line starts one, and each message is
 * framed by StartMessageDelimiter and EndMessageDelimiter. ConnectWithRetry opens the port, resets
 * the session and starts a background thread running PortHandler, which rebuilds frames and raises
 * OnNewMessage on separate tasks. Send writes frames under the write lock, and ClosePort cancels
 * the reader, ends the session and raises OnDisconnect. Code that takes both portReadLock and
 * portWriteLock takes the read lock first.
 */
using System;
using System.Collections.Generic;
using RJCP.IO.Ports;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using BrivaTia.Communication;
using Microsoft.Win32;

namespace BrivaTia.Instrument.JsonInterfaces
{
    public class SerialJson : IJsonSocket
    {
        private CancellationTokenSource portHandlerCancellationToken;
        public readonly string ComPort;
        private Thread newT;
        private SerialPortStream port;

        public event ConnectEvent OnConnect;
        public event DisconnectEvent OnDisconnect;
        public event NewMessageEvent OnNewMessage;

        public static readonly char StartCommunicationDelimiter = '\x01';
        public static readonly char StartMessageDelimiter = '\x02';
        public static readonly char EndMessageDelimiter = '\x03';
        public static readonly char EndCommunicationDelimiter = '\x04';

        
        private readonly object portReadLock = new object();
        private readonly object portWriteLock = new object();

        public SerialJson(string comPort)
        {
            ComPort = comPort;
        }

        /// <summary>
        /// Yields pieces of chunkLength characters, the last one shorter: "abcdefg" with 3 gives
        /// "abc", "def", "g". As an iterator, it checks its arguments only when enumeration starts,
        /// not when it is called.
        /// </summary>
        public static IEnumerable<string> SplitBy(string str, int chunkLength)
        { 
            if (String.IsNullOrEmpty(str)) throw new ArgumentException();
            if (chunkLength < 1) throw new ArgumentException();

            for (var i = 0; i < str.Length; i += chunkLength)
                {
                if (chunkLength + i > str.Length)
                        chunkLength = str.Length - i;

                yield return str.Substring(i, chunkLength);
            }
        }
        
        public void Dispose()
        {
            ClosePort();
        }

        public async Task<bool> Connect()
        {
            // Three retries mean up to four attempts in total.
            return await ConnectWithRetry(3);
        }

        /// <summary>
        /// Each failed attempt waits 100 ms and recurses with retry - 1. The attempt with retry 0
        /// closes the port, which raises OnDisconnect, and returns false.
        /// </summary>
        public async Task<bool> ConnectWithRetry(int retry = 3)
        {
            return await Task.Run(async () =>
            {
                var result = false;
                try
                {
                    // Both locks are held for the whole open and handshake, so PortHandler reads,
                    // Send and ClosePort cannot touch the port while it is being replaced.
                    lock (portReadLock)
                    {
                        lock (portWriteLock)
                        {
                            if (port?.IsOpen == true)
                            {
                                // this should never happen.
                                // Makes sure we don't cause an exception trying to open an already open port.
                                return true;
                            }

                            // A port left over from an earlier attempt whose Open threw is closed
                            // without raising OnDisconnect before a new one is built.
                            if (port != null)
                            {
                                ClosePort(false);
                            }

                            // Each port gets its own token source, passed to its handler thread as
                            // the argument, so cancelling it stops only that thread.
                            portHandlerCancellationToken = new CancellationTokenSource();
                            port = new SerialPortStream(ComPort)
                            {
                                ReadBufferSize = 10000000,
                                WriteBufferSize = 10000000,
                                BaudRate = 100000000
                            };

                            port.Open();

                            try
                            {
                                byte[] data = new byte[1024];
                                // Ends any earlier session, waits 250 ms, then discards the input
                                // buffer and drains whatever is still arriving, so stale bytes are
                                // not parsed as part of the new session.
                                port.WriteLine(EndCommunicationDelimiter.ToString());
                                port.Flush();
                                Thread.Sleep(250);
                                port.DiscardInBuffer();
                                while (port.BytesToRead > 0)
                                {
                                    port.Read(data, 0, data.Length);
                                }

                                // Starts the session; WriteLine appends the port's line
                                // terminator.
                                port.WriteLine(StartCommunicationDelimiter.ToString());

                                // As a background thread, the reader does not keep the process
                                // alive.
                                newT = new Thread(PortHandler) { Priority = ThreadPriority.Highest, IsBackground = true };
                                newT.Start(portHandlerCancellationToken);
                                result = true;
                            }
                            catch (Exception ex)
                            {
                                result = false;
                                // For an error whose message contains "Device Error", the port is
                                // closed without a disconnect event before the retry logic runs.
                                if (ex.Message.Contains("Device Error"))
                                {
                                    ClosePort(false);
                                }
                            }
                        }
                    }
                }
                catch
                {
                    result = false;
                }

                if (result)
                {
                    return true;
                }

                if (retry > 0)
                {
                    Thread.Sleep(100);
                    return await ConnectWithRetry(retry - 1);
                }

                ClosePort();

                return false;
            });
        }

        /// <summary>
        /// Runs until the port closes or the token is cancelled, polling every 1 ms. The parsing
        /// flag and StringBuilder survive across reads, so a frame split over several reads is
        /// rebuilt. Characters before a StartMessageDelimiter are dropped, and everything up to
        /// EndMessageDelimiter is collected, including a second start delimiter.
        /// </summary>
        void PortHandler(object cancellationObject)
        {
            try
            {
                var cancellationTokenSource = (CancellationTokenSource) cancellationObject;
                var isParsingNewMessage = false;
                var sb = new StringBuilder();
                OnConnect?.Invoke(port.PortName);
                while (port.IsOpen)
                {
                    if (cancellationTokenSource.IsCancellationRequested)
                    {
                        break;
                    }

                    while (port.BytesToRead > 0)
                    {
                        if (cancellationTokenSource.IsCancellationRequested)
                        {
                            break;
                        }

                        string asciiString = null;
                        lock (portReadLock)
                        {
                            // Reading under portReadLock keeps ConnectWithRetry and ClosePort from
                            // replacing or disposing the port mid-read.
                            asciiString = port.ReadExisting();
                        }
                        foreach (char c in asciiString)
                        {
                            if (isParsingNewMessage)
                            {
                                if (c == EndMessageDelimiter)
                                {
                                    string line = sb.ToString();
                                    // Each message is handled on its own task so a slow subscriber
                                    // does not stall reading. As a result, two messages may be
                                    // delivered concurrently and out of arrival order.
                                    var task = new Task(() =>
                                    {
                                        ProcessMessage(line);
                                    });
                                    task.Start();
                                    sb.Clear();
                                    isParsingNewMessage = false;
                                }
                                else
                                {
                                    sb.Append(c);
                                }
                            }
                            else
                            {
                                if (c == StartMessageDelimiter)
                                {
                                    isParsingNewMessage = true;
                                }
                            }
                        }
                    }

                    Thread.Sleep(1);
                }
            }
            catch (Exception err)
            {
                System.Diagnostics.Debug.WriteLine(err.Message);
                // ClosePort cancels the token before closing, so an exception caused by that close
                // does not lead to a second close and a second OnDisconnect.
                if (!((CancellationTokenSource) cancellationObject).IsCancellationRequested)
                {
                    ClosePort();
                }
            }
        }

        /// <summary>
        /// Writes the start delimiter, then the message in 10000-character pieces with a flush
        /// after each, then the end delimiter. All of this runs under the write lock so frames from
        /// different threads do not interleave. Exceptions are written to debug output and Send
        /// returns normally.
        /// </summary>
        public void Send(string message, int timeOutMilliseconds)
        {
            try
            {
                var split = SplitBy(message, 10000);
                lock (portWriteLock)
                {

                    port.Write($"{StartMessageDelimiter}");
                    port.Flush();

                    foreach (var str in split)
                    {
                            port.Write(str);
                            port.Flush();
                    }

                    port.Write($"{EndMessageDelimiter}");
                    port.Flush();
                }
            }
            catch (Exception err)
            {
                System.Diagnostics.Debug.WriteLine(err.Message);
            }
        }

        /// <summary>
        /// Cancels the reader first, then under both locks ends the session, closes and disposes
        /// the port. Each step has its own try, so one failure does not skip the next. port is set
        /// to null even after an exception. OnDisconnect is raised unless sendDisconnect is false;
        /// that event is how SerialService learns to drop this socket.
        /// </summary>
        private void ClosePort(bool sendDisconnect = true)
        {
            try
            {
                portHandlerCancellationToken?.Cancel();

                lock (portReadLock)
                {
                    lock (portWriteLock)
                    {
                        if (port.IsOpen)
                        {
                            try
                            {
                                port.WriteLine(EndCommunicationDelimiter.ToString());
                                port.Flush();
                            }
                            catch { }

                            try
                            {
                                port.Close();
                            }
                            catch { }
                        }

                        try
                        {
                            port.Dispose();
                        }
                        catch
                        {
                        }
                    }
                }
            }
            catch { }
            port = null;

            if (sendDisconnect)
            {
                OnDisconnect?.Invoke(this, "Disconnect");
            }
        }

        /// <summary>
        /// Exceptions from subscribers are caught and written to debug output so they do not fault
        /// the task.
        /// </summary>
        private void ProcessMessage(string newLine)
        {
            try
            {
                OnNewMessage?.Invoke(newLine);
            }
            catch(Exception err)
            {
                System.Diagnostics.Debug.WriteLine(err.Message);
            }
        }
    }
}
