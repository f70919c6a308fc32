/*
 * Identifies a controller instrument over Modbus and sets its clock. The compatibility check reads
 * three settings and accepts only a matching product, model and register map version. Both clock
 * methods put the set-clock code into the Command Register setting, write the Data Set setting and
 * read Clock back. Each readback goes through AccountForFirmwareClockBug before its drift is
 * measured. SetClock retries through a repeater lambda, while UpdateClock runs its own loop.
 */
using LORLEDOR.Communication;
using LORLEDOR.Communication.Modbus;
using LORLEDOR.Core;
using LORLEDOR.Instrument.Driver.Modbus_v149;
using System;
using System.Linq;
using LORLEDOR.Instrument.Driver.Modbus_v150;

namespace LORLEDOR.Instrument.Driver.Modbus_v150.Concretes
{
    /// <summary>
    /// This driver handles sampling and generating data for the data logging manifold devices. 
    /// </summary>
    public class ManifoldDriver : ModbusDriver
    {
        /// <summary>
        /// Checks if connected instrument is compatible with the driver.
        /// </summary>
        /// <returns>CompatibilityMatch value indicating whether the instrument is compatible with the driver.</returns>
        public override CompatibilityMatch GetDriverCompatibility(Type retryExcludedException = null)
        {
            ISetting mapVersion = null;
            ISetting productName = null;
            ISetting modelName = null;

            // FreeDriver is the default result. It is returned when there is no connection, when a
            // Modbus operation fails, or when any identity check does not pass.
            var match = CompatibilityMatch.FreeDriver;

            if (this.connection == null) return match;

            try
            {
                Func<CompatibilityMatch> action = () =>
                {
                    try
                    {
                        // This driver reads "Modbus Register Map Version", the name the init list uses.
                        var settings = this.Read(new[] { "Product Name", "Model Name", "Modbus Register Map Version" }, retryExcludedException);
                        // If a key is missing, First throws InvalidOperationException. The inner
                        // catch does not handle it, so it leaves the lambda.
                        mapVersion = settings.First(s => s.Key.Equals("Modbus Register Map Version")).Value;
                        productName = settings.First(s => s.Key.Equals("Product Name")).Value;
                        modelName = settings.First(s => s.Key.Equals("Model Name")).Value;

                        // With the single map of 150 listed by the base class, min and max are
                        // both 150, so only version 150 is accepted.
                        var min = this.CompatibleRegistryMaps.Min(rm => rm.Value);
                        var max = this.CompatibleRegistryMaps.Max(rm => rm.Value);

                        uint mapVersionValue;
                        // The version must parse as an unsigned integer in range. For example,
                        // "150" passes and "149" fails. The product and model must be exactly
                        // "CONTROLLER" and "UMC".
                        if (mapVersion.Data != null &&
                            UInt32.TryParse(mapVersion.Data.ToString(), out mapVersionValue) &&
                            mapVersionValue >= min && mapVersionValue <= max &&
                            productName.Data.Equals("CONTROLLER") &&
                            modelName.Data.Equals("UMC"))
                        {

                            return CompatibilityMatch.SaleableDriver;
                        }
                    }
                    catch (ModbusOperationException){ }
                    return CompatibilityMatch.FreeDriver;
                };

                if (retryExcludedException != null)
                    match = repeater.Try(action, retryExcludedException);
                else
                    match = repeater.Try(action);
            }
            catch (Exception)
            {
            }

            return match;
        }

        /// <summary>
        /// Sets clock on the instrument to specified date and time.
        /// </summary>
        /// <param name="time">Desired date and time for the instrument to be set to.</param>
        /// <param name="driftWindowInSeconds">Acceptable deviation from specified time in seconds.</param>
        public override DateTimeOffset? SetClock(DateTimeOffset time, Int32 driftWindowInSeconds, Type retryExcludedException = null)
        {
            ISetting clock;
            var dataSet = RegisterMap.GetSetting("Data Set");
            var command = RegisterMap.GetSetting("Command Register");
            // This local repeater shadows the repeater field used by GetDriverCompatibility. It
            // runs with 100 and SetClockRetryNumber.
            var repeater = new Repeater(100, SetClockRetryNumber);

            command.Data = (uint)CommandRegister.SetClock;

            // Shifts the requested instant to the local machine's offset without changing the
            // moment in time.
            dataSet.Data = time.ToOffset(DateTimeOffset.Now.Offset);

            try
            {
                Func<DateTimeOffset?> action = () =>
                {
                    try
                    {
                        Write(dataSet, retryExcludedException);
                        clock = this.Read("Clock", retryExcludedException);
                        if (clock == null || clock.Data == null)
                            return null;

                        var instrumentTime = AccountForFirmwareClockBug((DateTimeOffset)clock.Data, time);

                        // Drift is measured against the requested time. For example, with a
                        // 5-second window, an instrument 7 seconds off throws. That exception is
                        // not the Modbus type, so it escapes the inner catch and leaves it to the
                        // repeater and the outer catch.
                        if (Math.Abs((instrumentTime - time).TotalSeconds) > driftWindowInSeconds)
                            throw new Exception("Error: Could not set the clock.");
                        else
                        {
                            return instrumentTime;
                        }
                    }
                    catch (ModbusOperationException)
                    {
                        // A Modbus failure ends this attempt with null instead of throwing.
                        return null;
                    }
                };

                return (retryExcludedException != null) ? repeater.Try(action, retryExcludedException) : repeater.Try(action);
            }
            catch (Exception) { }
            return null;
        }

        /// <summary>
        /// Updates the clock on the instrument. Current system time is sent.
        /// </summary>
        /// <returns>Updated date and time of the clock on the instrument.</returns>
        public override DateTimeOffset? UpdateClock(Type retryExcludedException = null)
        {
            IModbusSetting s = RegisterMap.GetSetting("Data Set");
            IModbusSetting clock = RegisterMap.GetSetting("Clock");
            IModbusSetting command = RegisterMap.GetSetting("Command Register");
            DateTimeOffset serverTime, sendTime, instrumentTime;
            TimeSpan driftTs;
            Int32 retryCount = 0;

            command.Data = (uint)CommandRegister.SetClock;
            do
            {
                retryCount++;
                serverTime = DateTimeOffset.Now;
                // The sent time is pushed ahead by ClockCommandDelay milliseconds, so the value
                // the instrument takes matches when it arrives.
                sendTime = serverTime.AddMilliseconds(ClockCommandDelay);

                s.Data = sendTime;
                ModbusWrite(s, retryExcludedException);
                // The cast on the next line assumes the read returned a non-null DateTimeOffset.
                clock = ModbusRead("Clock", retryExcludedException);
                instrumentTime = AccountForFirmwareClockBug((DateTimeOffset)clock.Data, sendTime);
                // The loop always runs at least once. It stops when the drift is within
                // DefaultClockWindow or after SetClockRetryNumber attempts.
                driftTs = instrumentTime - sendTime;

            } while (Math.Abs(driftTs.TotalSeconds) > DefaultClockWindow && retryCount < SetClockRetryNumber);

            // After the retries are done, check drift time between instrument and sent time
            driftTs = instrumentTime - sendTime;
            // Returns null when even the last attempt stayed outside the window.
            return Math.Abs(driftTs.TotalSeconds) > DefaultClockWindow ? null : new DateTimeOffset?(instrumentTime);
        }

        /// <summary>
        /// For firmware 102 or lower, the instrument time is moved back by the number of days in
        /// timeSent's month. For example, a send in April subtracts 30 days.
        /// </summary>
        protected virtual DateTimeOffset AccountForFirmwareClockBug(DateTimeOffset instrumentTime, DateTimeOffset timeSent)
        {
            var fwVersion = GetSetting("Firmware Version");

            // A missing setting or a non-integer version leaves the time unchanged.
            if (fwVersion == null || !Int32.TryParse(fwVersion.Data.ToString(), out int intVersion))
                return instrumentTime;

            if (intVersion <= 102)
            {
                int daysInPreviousMonth = DateTime.DaysInMonth(timeSent.Year, timeSent.Month);
                var tempTime = instrumentTime.AddDays(daysInPreviousMonth * -1);
                // DateTime from a DateTimeOffset has an unspecified kind, so this constructor
                // applies the local machine's offset to the same clock reading.
                instrumentTime = new DateTimeOffset(tempTime.DateTime);
            }

            return instrumentTime;
        }
    }
}
