using System;
using System.Collections.Generic;
using LORLEDOR.Core;
using LORLEDOR.DataStructures;

namespace LORLEDOR.Communication.Modbus
{
	/// <summary>
	/// Represents a modbus identified setting based on the item(s) it is mapped to on the modbus.
	/// </summary>
	public class ModbusSetting : IModbusSetting
	{
		#region Public Properties

		#region IModbusSetting Members

		/// <summary>
		/// Gets or sets the data value read from or written to the modbus based on this setting.
		/// </summary>
		public object Data { get; set; }

		/// <summary>
		/// Gets or sets the .NET representation of the type of the setting.
		/// </summary>
		public Type DataType { get; set; }

		/// <summary>
		/// Gets or sets the dictionary of specified divisors for the device.  Key is the selected radix, Value is the divsior needed to shift the decimal place into the correct position.
		/// </summary>
		public IDictionary<string, int> Divisors { get; set; }

		/// <summary>
		/// Gets or sets the maximum defined range for the modbus setting.
		/// </summary>
		public int? MaxValue { get; set; }

		/// <summary>
		/// Gets or sets the minimum defined range for the modbus setting.
		/// </summary>
		public int? MinValue { get; set; }

		/// <summary>
		/// Gets or sets the name of the modbus setting.
		/// </summary>
		public string Name { get; set; }

		/// <summary>
		/// Gets or sets the type represented by the register number map of the register(s) for this setting.
		/// </summary>
		public string RegisterType { get; set; }

		/// <summary>
		/// Gets or sets the register(s) defined for the setting in modbus terms.
		/// </summary>
		public IList<IRegister> Registers { get; set; }

		#endregion

		#endregion

		#region Public Methods

		/// <summary>
		/// A string representation of the value of this modbus setting, if available.
		/// </summary>
		/// <returns>Returns the string value of the setting, if this setting is made up of registers holding data, otherwise a string representation of the type.</returns>
		public override string ToString()
		{
			// Falls back to the type name when Data has not been set.
			return Data != null ? Data.ToString() : base.ToString();
		}

		/// <summary>
		/// Parse to the appropriate data type if possible.
		/// </summary>
		/// <param name="str">The string value to parse</param>
		/// <returns>True if we can try to parse and the parsing was successful, false otherwise.</returns>
		public bool TryParse(string str)
		{
			// Any parse exception turns into false. Types not listed below return true with Data
			// unchanged.
			bool Success = true;
			try
			{
				if (DataType == typeof(IBitmap))
				{
					IBitmap BitmapData = (IBitmap)Data;
					// Each option reads the character at its position, and only '1' sets it. With
					// options at positions 0 and 1, "10" sets the first and clears the second.
					if (str.Length != BitmapData.Options.Count) { return false; }

					char[] Tokens = str.ToCharArray();
					foreach (KeyValuePair<string, int> Option in BitmapData.Options)
					{
						BitmapData.SetOption(Option.Key, Tokens[Option.Value] == '1' ? true : false);
					}
				}
				else if (DataType == typeof(INibble))
				{
					INibble NibbleData = (INibble)Data;
					// Two options need 8 binary digits; for example, "00110101" stores 53.
					if (str.Length != (NibbleData.Options.Count * 4)) { return false; } // Each nibble is 4 bits
					NibbleData.Data = Convert.ToInt32(str, 2);
				}
				else if (DataType == typeof(int))
				{
					Data = int.Parse(str);
				}
				else if (DataType == typeof(uint))
				{
					Data = uint.Parse(str);
				}
				else if (DataType == typeof(float))
				{
					Data = float.Parse(str);
				}
				else if (DataType == typeof(bool))
				{
					Data = bool.Parse(str);
				}
				else if (DataType == typeof(string))
				{
					Data = str;
				}
				else if (DataType == typeof(DateTimeOffset))
				{
					Data = DateTimeOffset.Parse(str);
				}
				else if (DataType == typeof(TimeSpan))
				{
					Data = TimeSpan.Parse(str);
				}
			}
			catch
			{
				Success = false;
			}
			return Success;
		}

		#endregion
	}
}
