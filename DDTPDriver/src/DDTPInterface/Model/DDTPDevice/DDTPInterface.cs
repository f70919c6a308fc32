/*
 * Exchanges bracketed text frames with a device over one serial port: reads send "<command|?>" and
 * take the reply up to the next ">", writes send "<command|value>" and read nothing back. Every
 * open, close, write and read happens under the shared serialLock, so one request and its reply
 * cannot interleave with another caller's. GetProperty opens the port on demand, retries failed
 * reads by calling itself with a smaller count, and turns failures into null or an empty string.
 * SetProperty opens the port if needed, writes, and then closes it.
 */
using DDTPDriver.Instrument.Model.DDTPDevice;
using System;
using System.IO;
using System.IO.Ports;

namespace DDTPInterface.Model.DDTPDevice
{
    /// <summary>
    /// Summary description for DDTPInterface
    /// </summary>
    public class DDTPInterface
    {
        #region Fields

        /// <summary>
        /// gets SerialLock.
        /// </summary>
        private object serialLock { get; } = new object();

        /// <summary>
        /// Logger instance for logging all commands that are sent to the DDTP Device
        /// </summary>
        private Logger Logger = DDTPDriver.Instrument.Model.DDTPDevice.Logger.GetInstance();

        /// <summary>
        /// Created once in the constructor and never replaced; every use is inside serialLock.
        /// </summary>
        private readonly SerialPort serialPort;
        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="DDTPInterface"/> class.
        /// </summary>
        /// <param name="comPort">
        /// The com port.
        /// </param>
        public DDTPInterface(string comPort)
        {
            // 115200 baud, no parity, 8 data bits, one stop bit. With the 2000 ms timeouts, a
            // ReadTo that sees no ">" within two seconds throws TimeoutException, which
            // GetProperty catches and retries.
            serialPort = new SerialPort(comPort, 115200, Parity.None, 8, StopBits.One)
                             {
                                 ReadTimeout = 2000,
                                 WriteTimeout = 2000
                             };
        }
        #endregion

        #region Methods

        #region Public

        /// <summary>
        /// The close.
        /// </summary>
        public void Close()
        {
            // Takes the same lock as GetProperty and SetProperty, so the port cannot close partway
            // through an exchange.
            lock (this.serialLock)
            {
                serialPort.Close();
            }
        }

        /// <summary>
        /// The get property.
        /// </summary>
        /// <param name="command">
        /// The command.
        /// </param>
        /// <param name="retry"></param>
        /// <returns>
        /// The get property.
        /// </returns>
        public string GetProperty(string command, int retry = 1)
        {
            // Anything not handled inside, such as Open failing or a null command failing on
            // Length, is caught below and ends in an empty-string return.
            try
            {
                string value = string.Empty;
                // "zp" is answered locally with "-1" and never reaches the port.
                if ("zp" == command)
                {
                    return "-1";
                }

                // An empty command returns "0" without contacting the device.
                if (command.Length == 0)
                {
                    return "0";
                }

                // Removes spaces such as the trailing one the channel indexer appends; for example
                // "abc3 " becomes "abc3", so the echo check below compares against the trimmed
                // form.
                if (command.Contains(" "))
                {
                    command = command.Replace(" ", string.Empty);
                }

                lock (this.serialLock)
                {
                    if (serialPort.IsOpen == false)
                    {
                        // Opened lazily; a successful read returns before the close further down,
                        // so the port stays open afterwards.
                        serialPort.Open();
                        Logger.LogWrite(new LogItem(LogItem.Type.None, LogItem.State.Writing, string.Empty, "Openning port: " + serialPort.PortName));
                    }

                    if (serialPort != null && serialPort.IsOpen)
                    {
                        try
                        {
                            // For example, command "fr" is sent as "<fr|?>".
                            string input = string.Format("<{0}|?>", command);
                            Logger.LogWrite(new LogItem(LogItem.Type.Read, LogItem.State.Writing, command, input));
                            // Drops stale bytes so leftover data from an earlier exchange is not
                            // taken as this reply.
                            serialPort.DiscardInBuffer();
                            serialPort.DiscardOutBuffer();
                            serialPort.Write(input);

                            // ReadTo consumes up to and excluding ">". If the first frame contains
                            // "JZ", it is dropped and the next frame is read instead.
                            string buffer = serialPort.ReadTo(">");
                            if (buffer.Contains("JZ"))
                            {
                                buffer = serialPort.ReadTo(">");
                            }

                            if (!string.IsNullOrEmpty(buffer))
                            {
                                string s = string.Empty;
                                // The reply is expected to echo the command after its leading "<".
                                // For "<fr|12.5" and command "fr", s is "fr". A reply no longer
                                // than the command leaves s empty, which raises IOException and
                                // goes to retry.
                                if (buffer.Length > command.Length)
                                {
                                    s = buffer.Substring(1, command.Length);
                                }

                                if (s != command)
                                {
                                    throw new IOException(string.Format("SerialPort send/read timing issue: Command sent: {0}; {1}, did not match buffer received {2}", command, input, buffer));
                                }

                                string before = buffer;
                                string after = string.Empty;

                                // Everything after the first "|" is the value: for "<fr|12.5",
                                // iter is 3 and len is 8, so after is Substring(4, 4), which is
                                // "12.5".
                                var iter = before.IndexOf("|");

                                var len = before.Length;
                                if (len > iter)
                                {
                                    after = before.Substring(iter + 1, len - iter - 1);
                                }
                                else
                                {
                                    throw new Exception(string.Format("SerialPort send/read timing issue: Command sent: {0}; mangled buffer received {1}", command, buffer));
                                }

                                value = after;
                            }
                            else
                            {
                                // An empty reply is treated as a timeout so that it takes the
                                // retry path.
                                throw new TimeoutException();
                            }

                            Logger.LogWrite(new LogItem(LogItem.Type.Read, LogItem.State.Wrote, command, buffer));
                            return value;
                        }
                        catch (IOException ioe)
                        {
                            Logger.LogWrite(new LogItem(LogItem.Type.Exception, LogItem.State.None, string.Empty, ioe.Message));
                            // With the default retry of 1, this allows one more attempt. The
                            // recursive call re-enters serialLock, which is allowed because C#
                            // locks are reentrant on the same thread.
                            if (retry > 0)
                            {
                                Logger.LogWrite(new LogItem(LogItem.Type.Attempt, LogItem.State.Retry, command));
                                return this.GetProperty(command, retry - 1);
                            }

                            // Once retries run out, an echo mismatch returns null, unlike a
                            // timeout, which returns an empty string.
                            return null;
                        }
                        catch (TimeoutException te)
                        {
                            Logger.LogWrite(new LogItem(LogItem.Type.Exception, LogItem.State.None, string.Empty, te.Message));
                            if (retry > 0)
                            {
                                Logger.LogWrite(new LogItem(LogItem.Type.Attempt, LogItem.State.Retry, command));
                                return this.GetProperty(command, retry - 1);
                            }
                            return string.Empty;
                        }
                        catch (ArgumentOutOfRangeException aoor)
                        {
                            // This case is returned immediately without a retry.
                            Logger.LogWrite(new LogItem(LogItem.Type.Exception, LogItem.State.None, string.Empty, aoor.Message));
                            return string.Empty;
                        }
                        catch (Exception)
                        {
                            // Other failures are retried without being logged. Once retries run
                            // out, control falls through to close the port and return an empty
                            // string.
                            if (retry > 0)
                            {
                                return this.GetProperty(command, retry - 1);
                            }
                        }

                        // Reached only from the generic catch after the retries are spent; every
                        // other path has already returned with the port left open.
                        serialPort.Close();
                        Logger.LogWrite(new LogItem(LogItem.Type.None, LogItem.State.Writing, string.Empty, "Clossing port: " + serialPort.PortName));
                    }
                }
            }
            catch (Exception exception)
            {
                Logger.LogWrite(new LogItem(LogItem.Type.Exception, LogItem.State.None, string.Empty, exception.Message));
            }

            return string.Empty;
        }

        /// <summary>
        /// The open.
        /// </summary>
        public void Open()
        {
            // SerialPort.Open throws if the port is already open, which is why the other methods
            // check IsOpen before opening.
            lock (this.serialLock)
            {
                serialPort.Open();
            }
        }

        /// <summary>
        /// The set property.
        /// </summary>
        /// <param name="command">
        /// The command.
        /// </param>
        /// <param name="value">
        /// The value.
        /// </param>
        /// <param name="retry">
        /// Number of times to retry
        /// </param>
        public void SetProperty(string command, string value, int retry = 3)
        {
            // Any failure, including opening or a write timeout, is replaced by a generic
            // Exception with a fixed message; the original exception is not attached.
            try
            {
                lock (this.serialLock)
                {
                    if (serialPort.IsOpen == false)
                    {
                        serialPort.Open();
                    }

                    if (serialPort != null && serialPort.IsOpen)
                    {
                        // For example, command "fr" with value "2.0" is sent as "<fr|2.0>"; no
                        // reply is read.
                        string input = string.Format("<{0}|{1}>", command, value);
                        serialPort.Write(input);
                        Logger.LogWrite(new LogItem(LogItem.Type.Write, LogItem.State.Wrote, input));
                    }

                    // The port is closed after every write, so the next GetProperty has to reopen
                    // it.
                    Logger.LogWrite(new LogItem(LogItem.Type.None, LogItem.State.Writing, string.Empty, "Closing port: " + serialPort.PortName));
                    serialPort.Close();
                }
            }
            catch
            {
                throw new Exception("Exception in SetProperty() - check firmware and board versions.");
            }
        }
        #endregion
        #endregion
    }
}
