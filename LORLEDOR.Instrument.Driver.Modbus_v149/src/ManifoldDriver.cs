/*
 * Adapts the Modbus driver to a manifold controller: it recognises the device by its identity
 * registers, sets its clock, and corrects clock readings from older firmware. Both clock setters
 * share one sequence. They put the set-clock command in the Command Register setting, write the
 * target time into Data Set, read Clock back, adjust it with AccountForFirmwareClockBug, and
 * compare it with the time sent. SetClock runs this under a Repeater and turns failures into null,
 * while UpdateClock loops itself and lets exceptions propagate.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LORLEDOR.Communication;
using LORLEDOR.Communication.Modbus;
using LORLEDOR.Core;

namespace LORLEDOR.Instrument.Driver.Modbus_v149
{
	public class ManifoldDriver : ModbusDriver
	{
		public override CompatibilityMatch GetDriverCompatibility(Type retryExcludedException = null)
		{
			ISetting registerMapVersion = null;
			ISetting productName = null;
			ISetting modelName = null;
			CompatibilityMatch compatibilityMatch = CompatibilityMatch.None;
			if (connection == null)
			{
				return compatibilityMatch;
			}
			try
			{
				// FullySupported needs every check to pass: a register map version that parses as
				// uint within the lowest and highest CompatibleRegistryMaps values, plus the exact
				// product and model strings. A ModbusOperationException or any failed check gives
				// None.
				Func<CompatibilityMatch> f = delegate
				{
					try
					{
						IDictionary<string, ISetting> dictionary = Read(new string[3] { "Product Name", "Model Name", "Register Map Version" }, retryExcludedException);
						registerMapVersion = dictionary.First((KeyValuePair<string, ISetting> s) => s.Key.Equals("Register Map Version")).Value;
						productName = dictionary.First((KeyValuePair<string, ISetting> s) => s.Key.Equals("Product Name")).Value;
						modelName = dictionary.First((KeyValuePair<string, ISetting> s) => s.Key.Equals("Model Name")).Value;
						uint minVersion = CompatibleRegistryMaps.Min((KeyValuePair<string, uint> rm) => rm.Value);
						uint maxVersion = CompatibleRegistryMaps.Max((KeyValuePair<string, uint> rm) => rm.Value);
						if (registerMapVersion.Data != null && uint.TryParse(registerMapVersion.Data.ToString(), out var result) && result >= minVersion && result <= maxVersion && productName.Data.Equals("CONTROLLER") && modelName.Data.Equals("MANIFOLD CNTRLR"))
						{
							return CompatibilityMatch.FullySupported;
						}
					}
					catch (ModbusOperationException)
					{
					}
					return CompatibilityMatch.None;
				};
				// Any exception that gets out of the repeater, including First finding no matching
				// key, ends as the initial None.
				return (retryExcludedException != null) ? repeater.Try(f, retryExcludedException) : repeater.Try(f);
			}
			catch (Exception)
			{
				return compatibilityMatch;
			}
		}

		public override DateTimeOffset? SetClock(DateTimeOffset time, int driftWindowInSeconds, Type retryExcludedException = null)
		{
			ISetting clock = null;
			IModbusSetting settingDataSet = RegisterMap.GetSetting("Data Set");
			IModbusSetting settingCommandRegister = RegisterMap.GetSetting("Command Register");
			// This local Repeater, built with SetClockRetryNumber, is used here in place of the
			// inherited repeater.
			Repeater repeater = new Repeater(100, SetClockRetryNumber);
			settingCommandRegister.Data = (uint)CommandRegister.SetClock;
			// Shifting to the host's current offset keeps the same instant. It changes the
			// wall-clock value that ConvertToBytes turns into epoch seconds.
			settingDataSet.Data = time.ToOffset(DateTimeOffset.Now.Offset);
			try
			{
				Func<DateTimeOffset?> f = delegate
				{
					try
					{
						Write(settingDataSet, retryExcludedException);
						clock = Read("Clock", retryExcludedException);
						DateTimeOffset instrumentTime;
						if (clock == null || clock.Data == null)
						{
							return null;
						}
						instrumentTime = AccountForFirmwareClockBug((DateTimeOffset)clock.Data, time);
						// A reading outside driftWindowInSeconds throws, which leaves the outcome
						// to the repeater. Anything it lets out becomes null through the outer
						// catch.
						if (Math.Abs((instrumentTime - time).TotalSeconds) > driftWindowInSeconds)
						{
							throw new Exception("Error: Could not set the clock.");
						}
						return instrumentTime;
					}
					catch (ModbusOperationException)
					{
						return null;
					}
				};
				return (retryExcludedException != null) ? repeater.Try(f, retryExcludedException) : repeater.Try(f);
			}
			catch (Exception)
			{
				return null;
			}
		}

		public override DateTimeOffset? UpdateClock(Type retryExcludedException = null)
		{
			IModbusSetting settingDataSet = RegisterMap.GetSetting("Data Set");
			IModbusSetting settingClock = RegisterMap.GetSetting("Clock");
			IModbusSetting settingCommandRegister = RegisterMap.GetSetting("Command Register");
			settingCommandRegister.Data = (uint)CommandRegister.SetClock;
			int attempts = 0;
			TimeSpan timeSpan;
			DateTimeOffset dateTimeOffset;
			DateTimeOffset instrumentTime;
			// The loop ends once the corrected reading is within DefaultClockWindow seconds, or
			// after SetClockRetryNumber attempts. As a do-while, it always makes at least one
			// attempt.
			do
			{
				attempts++;
				DateTimeOffset now = DateTimeOffset.Now;
				// The time written is ClockCommandDelay milliseconds ahead of now, and the
				// readback is compared with that target, not with now.
				dateTimeOffset = now.AddMilliseconds(ClockCommandDelay);
				settingDataSet.Data = dateTimeOffset;
				ModbusWrite(settingDataSet, retryExcludedException);
				settingClock = ModbusRead("Clock", retryExcludedException);
				instrumentTime = AccountForFirmwareClockBug((DateTimeOffset)settingClock.Data, dateTimeOffset);
				timeSpan = instrumentTime - dateTimeOffset;
			}
			while (Math.Abs(timeSpan.TotalSeconds) > DefaultClockWindow && attempts < SetClockRetryNumber);
			timeSpan = instrumentTime - dateTimeOffset;
			// Null means the last attempt still missed the window. Nothing here catches
			// exceptions, so read and write failures reach the caller.
			if (Math.Abs(timeSpan.TotalSeconds) > DefaultClockWindow)
			{
				return null;
			}
			return instrumentTime;
		}

		protected virtual DateTimeOffset AccountForFirmwareClockBug(DateTimeOffset instrumentTime, DateTimeOffset timeSent)
		{
			ISetting setting = GetSetting("Firmware Version");
			// Without a Firmware Version setting, or with a non-integer value, the reading is
			// returned unchanged.
			if (setting == null || !int.TryParse(setting.Data.ToString(), out var firmwareVersion))
			{
				return instrumentTime;
			}
			// For firmware 102 and below, the number of days in the month of the time sent is
			// subtracted from the reading; a time sent in a 30-day month removes 30 days.
			if (firmwareVersion <= 102)
			{
				int daysInSentMonth = DateTime.DaysInMonth(timeSent.Year, timeSent.Month);
				DateTimeOffset dateTimeOffset = instrumentTime.AddDays(daysInSentMonth * -1);
				// Rebuilding from DateTime keeps the wall-clock value but replaces the reading's
				// offset with the host's local one.
				instrumentTime = new DateTimeOffset(dateTimeOffset.DateTime);
			}
			return instrumentTime;
		}
	}
}
