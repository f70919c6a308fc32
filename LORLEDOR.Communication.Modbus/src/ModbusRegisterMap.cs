using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using LORLEDOR.Core;
using LORLEDOR.DataStructures;

namespace LORLEDOR.Communication.Modbus
{
	/// <summary>
	/// Represents the register mapping data.
	/// </summary>
	public class ModbusRegisterMap : IModbusRegisterMap
	{
		/// <summary>
		/// Initialize a new instance of the Modbus register map class with the given parameters.
		/// </summary>
		/// <param name="registerMap">XML definition of the register mapping configuration.</param>
		/// <param name="byteConverter">The byte converter instance to use to convert data bytes to data values.</param>
		public ModbusRegisterMap(XDocument registerMap, IByteConverter byteConverter)
		{
			ByteConverter = byteConverter;
			// Load replaces AvailableSettings and sets Endian from the XML root, so both are ready
			// once construction returns.
			Load(registerMap);
		}

		#region Public Properties

		#region IModbusRegisterMap Members

		/// <summary>
		/// Gets the settings that are defined in the register mapping.
		/// </summary>
		public IDictionary<string, IModbusSetting> AvailableSettings { get; protected set; }

		/// <summary>
		/// Gets the byte converter being used in the register mapping.
		/// </summary>
		public IByteConverter ByteConverter { get; protected set; }

		/// <summary>
		/// Gets the data types used in register mapping.
		/// </summary>
		public IDictionary<string, Type> DataTypeTable { get { return dataTypeTable; } }

		/// <summary>
		/// Gets the default endianness of the settings for the register mapping.
		/// </summary>
		public EndianType Endian { get; protected set; }

		/// <summary>
		/// Gets the register map definition in XML format.
		/// </summary>
		public XDocument RegisterMapXml { get; protected set; }

		/// <summary>
		/// Convert the given bytes to a value of the named setting and that setting's defined data type.
		/// </summary>
		/// <param name="setting">The name of the setting to derive the data type to convert bytes to.</param>
		/// <param name="data">The array of bytes to convert into data.</param>
		/// <returns>The converted data as an object reference.</returns>
		public object ConvertBytes(string setting, byte[] data)
		{
			IModbusSetting Setting = this.GetSetting(setting);

			// An unknown name gives null rather than an exception, so callers must check the
			// result.
			if (Setting == null) { return null; }

			// Endian is the map-wide value from the root's endian attribute, not a per-setting
			// value.
			return ByteConverter.ConvertBytes(Setting, data, Endian);
		}

		/// <summary>
		/// Convert the given bytes to a value of the given setting and that setting's defined data type.
		/// </summary>
		/// <param name="setting">The setting to derive the data type to convert bytes to.</param>
		/// <param name="data">The array of bytes to convert into data.</param>
		/// <returns>The converted data as an object reference.</returns>
		public object ConvertBytes(IModbusSetting setting, byte[] data)
		{
			// The given setting goes straight to the converter with no lookup, whether or not it
			// belongs to this map.
			return ByteConverter.ConvertBytes(setting, data, Endian);
		}

		/// <summary>
		/// Convert the given value of the given type to a byte array based on the named setting's register mapping.
		/// </summary>
		/// <typeparam name="T">The type of the given value to convert.</typeparam>
		/// <param name="setting">The setting to derive the data type to convert the value to.</param>
		/// <param name="value">The value to convert.</param>
		/// <returns>Returns an array of bytes generated from the type of value given.</returns>
		public byte[] ConvertToBytes<T>(string setting, T value)
		{
			IModbusSetting Setting = this.GetSetting(setting);

			// An unknown name gives null rather than an exception, so callers must check the
			// result.
			if (Setting == null) { return null; }

			return ByteConverter.ConvertToBytes(Setting, value, Endian);
		}

		/// <summary>
		/// Convert the given value of the given type to a byte array based on the given setting's register mapping.
		/// </summary>
		/// <typeparam name="T">The type of the given value to convert.</typeparam>
		/// <param name="setting">The setting to derive the data type to convert the value to.</param>
		/// <param name="value">The value to convert.</param>
		/// <returns>Returns an array of bytes generated from the type of value given.</returns>
		public byte[] ConvertToBytes<T>(IModbusSetting setting, T value)
		{
			return ByteConverter.ConvertToBytes(setting, value, Endian);
		}

		/// <summary>
		/// Retrieve the .NET object type from the string value of the XML element.
		/// </summary>
		/// <param name="typeName">The string value to retrieve an object type for.</param>
		/// <returns>The object type represented by the given string.</returns>
		public Type GetDataType(string typeName) { return DataTypeTable.ContainsKey(typeName) ? DataTypeTable[typeName] : null; }

		/// <summary>
		/// Retrieve the register type string based on the given register number.
		/// </summary>
		/// <param name="registerNumber">The register number to convert to a descriptive string value.</param>
		/// <returns>the register type string based on the given register number.</returns>
		public string GetRegisterType(int registerNumber)
		{
			// Numbers below 10000 are coils, 10000 to 39999 inputs, and 40000 and above holding
			// registers. For example, 30001 gives "Input" and 40001 gives "Holding"; zero and
			// negative numbers give "Coil".
			if (registerNumber < 10000)
			{
				return "Coil";
			}
			else if (registerNumber < 40000)
			{
				return "Input";
			}
			else
			{
				return "Holding";
			}
		}

		/// <summary>
		/// Retrieve the named setting.
		/// </summary>
		/// <param name="name">The name or xml descriptor of the setting to retrieve.</param>
		/// <returns>Returns the setting for the given name, if available.</returns>
		public IModbusSetting GetSetting(string name)
		{
			// A null name throws ArgumentNullException from the dictionary.
			if (!AvailableSettings.ContainsKey(name))
			{
				return null;
			}

			return AvailableSettings[name];
		}

		/// <summary>
		/// Parse the stored register map XML.
		/// </summary>
		/// <param name="registerMapXml">The register map xml to load the register map definition from.</param>
		public void Load(XDocument registerMapXml)
		{
			// RegisterMapXml must be set before ParseSettings reads it. The new dictionary drops
			// settings from any earlier load, including those added by LoadRegisterRange.
			RegisterMapXml = registerMapXml;
			AvailableSettings = new Dictionary<string, IModbusSetting>();
			ParseSettings();
		}

		/// <summary>
		/// Loads the modbus register mapping for a given number of registers, starting position, ending position, prefix name, and data type.
		/// </summary>
		/// <param name="numberOfRegisters">The size of the registers in the load operation.</param>
		/// <param name="startingRegister">The modbus starting register for the load operation.</param>
		/// <param name="endingRegister">The modbus ending register for the load operation.</param>
		/// <param name="prefix">The name to use for each new instance of a modbus setting.</param>
		/// <param name="dataType">The data type to use for each new instance of a modbus setting.</param>
		/// <returns>True if the load operation was successful and the settings were added; false otherwise.</returns>
		public bool LoadRegisterRange(int numberOfRegisters, int startingRegister, int endingRegister, string prefix, string dataType)
		{
			// InitializeDataObject gets no XML element here, and bitmap and nibble parsing read
			// their options from that element, so those types are refused.
			Type TypeOfSetting = GetDataType(dataType);
			if (TypeOfSetting == typeof(IBitmap) || TypeOfSetting == typeof(INibble)) { return false; }

			// numberOfRegisters must be greater than zero, since the loop advances by it. Size 2
			// from 40001 to 40006 gives i = 0, 2, 4 and three settings of two registers each. With
			// end 40005, the third setting still covers 40005 to 40006.
			for (int i = 0; i <= endingRegister - startingRegister; i += numberOfRegisters)
			{
				// Names are numbered from 001, one per setting, and every setting takes the
				// register type of startingRegister.
				ModbusSetting NewSetting = new ModbusSetting { Name = prefix + " " + (i / numberOfRegisters + 1).ToString("000"), DataType = TypeOfSetting, RegisterType = GetRegisterType(startingRegister), Registers = new List<IRegister>() };
				InitializeDataObject(NewSetting, null);

				for (int j = startingRegister + i; j < startingRegister + i + numberOfRegisters; j++)
				{
					// Position is zero-based within each block, so every block's first register is
					// position 0.
					Register Register = new Register { Number = j, Position = j - (startingRegister + i) };
					NewSetting.Registers.Add(Register);
				}

				// Add throws ArgumentException if the name already exists, for example when two
				// ranges share a prefix.
				AvailableSettings.Add(NewSetting.Name, NewSetting);
			}

			return true;
		}

		#endregion



		#endregion

		#region Private Methods

		/// <summary>
		/// Parse the given device element to find any register options configured.
		/// </summary>
		/// <param name="registerGroup">The element to find register options from.</param>
		/// <param name="elementName">The local name of the elements to parse as part of the options found.</param>
		/// <returns>Returns a dictionary containing key and position pairs for each option found.</returns>
		private IDictionary<string, int> GetRegisterOptions(XElement registerGroup, string elementName)
		{
			// The result is null, not an empty dictionary, when there are no Register children or
			// none of them carry elementName elements; callers store that null as Options.
			Dictionary<string, int> Options = new Dictionary<string, int>();
			XElement[] Registers = registerGroup.Elements().Where(e => e.Name.LocalName == "Register").ToArray();

			if (!Registers.Any())
			{
				return null;
			}

			// Options from all Register children go into one dictionary, so a name repeated across
			// registers throws on Add.
			XElement[] Flags = Registers.Elements().Where(e => e.Name.LocalName == elementName).ToArray();

			if (!Flags.Any())
			{
				return null;
			}

			foreach (XElement Flag in Flags)
			{
				// Both name and position attributes are required; a missing one throws, and a
				// non-integer position throws FormatException.
				string Key = Flag.Attribute("name").Value;
				int Position = int.Parse(Flag.Attribute("position").Value);
				Options.Add(Key, Position);
			}

			return Options;
		}

		/// <summary>
		/// Initialize the given IModbusSetting's data object with a new instance of the configured type.
		/// </summary>
		/// <param name="setting">The IModbusSetting to initialize the data object of.</param>
		/// <param name="registerGroup">The defined xml element to initialize values from.</param>
		private void InitializeDataObject(IModbusSetting setting, XElement registerGroup)
		{
			// Only bitmap and nibble read registerGroup; the other types ignore it, so it may be
			// null for them.
			if (setting.DataType == typeof(IBitmap))
			{
				setting.Data = ParseBitmap(registerGroup);
			}
			else if (setting.DataType == typeof(INibble))
			{
				setting.Data = ParseNibble(registerGroup);
			}
			else if (setting.DataType == typeof(string))
			{
				// String has no parameterless constructor, so it starts as an empty string instead
				// of going through Activator.
				setting.Data = string.Empty;
			}
			else
			{
				// The value types in dataTypeTable start at their default, for example 0 or false.
				setting.Data = Activator.CreateInstance(setting.DataType);
			}
		}

		/// <summary>
		/// Parse the given xml element as a Bitmap type.
		/// </summary>
		/// <param name="registerGroup">The element to parse a Bitmap from.</param>
		/// <returns>The Bitmap object generated from the given xml element.</returns>
		private IBitmap ParseBitmap(XElement registerGroup)
		{
			Bitmap Bitmap = new Bitmap { Data = 0, Options = new Dictionary<string, int>() };
			Bitmap.Options = GetRegisterOptions(registerGroup, "Flag");

			return Bitmap;
		}

		/// <summary>
		/// Parse the given xml element as a Nibble type.
		/// </summary>
		/// <param name="registerGroup">The element to parse a Nibble from.</param>
		/// <returns>The Nibble object generated from the given xml element.</returns>
		private INibble ParseNibble(XElement registerGroup)
		{
			Nibble Nibble = new Nibble { Data = 0, Options = new Dictionary<string, int>() };
			Nibble.Options = GetRegisterOptions(registerGroup, "Nibble");

			return Nibble;
		}

		/// <summary>
		/// Parse the given xml element as an IModbusSetting.
		/// </summary>
		/// <param name="registerGroup">The element to parse a setting from.</param>
		/// <returns>The IModbusSetting object generated from the given xml element.</returns>
		private IModbusSetting ParseSetting(XElement registerGroup)
		{
			XElement[] Registers = registerGroup.Elements().Where(e => e.Name.LocalName == "Register").ToArray();

			XElement[] Divisors = registerGroup.Elements().Where(e => e.Name.LocalName == "Divisor").ToArray();

			// A group with no Register children may define a range. Its settings are added
			// directly through LoadRegisterRange, so null is returned and ParseSettings adds
			// nothing more.
			if (!Registers.Any())
			{
				ProcessRegisterRange(registerGroup);
				return null;
			}

			// The first register alone decides RegisterType for the whole setting.
			int RegisterNumber = int.Parse(Registers.First().Attribute("number").Value);
			// The datatype attribute is required and is matched case-sensitively against
			// dataTypeTable.
			Type SettingDataType = GetDataType(registerGroup.Attribute("datatype").Value);
			XElement MinValue = registerGroup.Elements().FirstOrDefault(e => e.Name.LocalName == "MinValue");
			XElement MaxValue = registerGroup.Elements().FirstOrDefault(e => e.Name.LocalName == "MaxValue");
			// MinValue and MaxValue are optional but must be integers when present.
			int? Minimum = MinValue == null ? (int?)null : int.Parse(MinValue.Value);
			int? Maximum = MaxValue == null ? (int?)null : int.Parse(MaxValue.Value);

			// Divisors are keyed by their type attribute. A repeated type throws in ToDictionary,
			// and no divisors gives an empty dictionary, never null.
			ModbusSetting Setting = new ModbusSetting
			{
				Name = registerGroup.Attribute("name").Value,
				DataType = SettingDataType,
				Divisors = Divisors.Any() ? Divisors.Select(d => new { Type = d.Attribute("type").Value, Value = int.Parse(d.Value) }).ToDictionary(d => d.Type, d => d.Value) : new Dictionary<string, int>(),
				MinValue = Minimum,
				MaxValue = Maximum,
				RegisterType = GetRegisterType(RegisterNumber),
				Registers = new List<IRegister>()
			};
			InitializeDataObject(Setting, registerGroup);

			for (int i = 0; i < Registers.Length; i++)
			{
				XElement Register = Registers[i];

				// Without a position attribute the element index is used, so the third Register
				// gets position 2.
				Register ModbusRegister = new Register
				{
					Number = int.Parse(Register.Attribute("number").Value),
					Position = Register.Attribute("position") == null ? i : int.Parse(Register.Attribute("position").Value)
				};
				Setting.Registers.Add(ModbusRegister);
			}

			return Setting;
		}

		/// <summary>
		/// Parse the register map settings, creating the information about the settings and populating the AvailableSettings list.
		/// </summary>
		private void ParseSettings()
		{
			XElement Root = RegisterMapXml.Root;
			// A document with no root leaves AvailableSettings empty and Endian at its default.
			if (Root == null) { return; }

			try
			{
				// Matching is case-insensitive. A missing attribute or an unknown name falls back
				// to BigEndian.
				Endian = (EndianType)Enum.Parse(typeof(EndianType), Root.Attribute("endian").Value, true);
			}
			catch (Exception)
			{
				Endian = EndianType.BigEndian;
			}

			// The path is Root/RegisterBanks/RegisterBank/RegisterGroup, matched by local name so
			// XML namespaces do not matter.
			XElement[] Banks = Root.Elements().Where(e => e.Name.LocalName == "RegisterBanks").Elements().Where(e => e.Name.LocalName == "RegisterBank").ToArray();

			foreach (XElement Bank in Banks)
			{
				XElement[] Groups = Bank.Elements().Where(e => e.Name.LocalName == "RegisterGroup").ToArray();

				foreach (XElement Group in Groups)
				{
					IModbusSetting Setting = ParseSetting(Group);
					if (Setting != null)
					{
						// Names must be unique across all banks and all ranges, since they share
						// one dictionary. A duplicate throws and stops parsing.
						AvailableSettings.Add(Setting.Name, Setting);
					}
				}
			}
		}

		/// <summary>
		/// Process the register mapping element as a defined range of some given size.
		/// </summary>
		/// <param name="registerGroup">The element to attempt to process as a range of registers.</param>
		private void ProcessRegisterRange(XElement registerGroup)
		{
			// Without a prefix, names begin with the separating space, for example " 001".
			string Prefix = registerGroup.Attribute("prefix") == null ? string.Empty : registerGroup.Attribute("prefix").Value;

			// All four attributes must be present and parse, or the group is skipped silently.
			// isrange only has to parse as a boolean; its value is not tested.
			if (registerGroup.Attribute("isrange") == null ||
				!bool.TryParse(registerGroup.Attribute("isrange").Value, out bool IsRange) ||
				registerGroup.Attribute("defaultsize") == null ||
				!int.TryParse(registerGroup.Attribute("defaultsize").Value, out int Size) ||
				registerGroup.Attribute("min") == null ||
				!int.TryParse(registerGroup.Attribute("min").Value, out int Min) ||
				registerGroup.Attribute("max") == null ||
				!int.TryParse(registerGroup.Attribute("max").Value, out int Max))
			{
				return;
			}

			// The datatype attribute is required here as well.
			LoadRegisterRange(Size, Min, Max, Prefix, registerGroup.Attribute("datatype").Value);
		}

		#endregion

		#region Private Fields

		/// <summary>
		/// Keys are the datatype strings accepted in the XML, and lookup is case-sensitive.
		/// </summary>
		private readonly Dictionary<string, Type> dataTypeTable = new Dictionary<string, Type>
		{
			{ "bitmap", typeof(IBitmap) },
			{ "nibble", typeof(INibble) },
			{ "signed int", typeof(int) },
			{ "unsigned int", typeof(uint) },
			{ "float", typeof(float) },
			{ "bool", typeof(bool) },
			{ "string", typeof(string) },
			{ "datetime", typeof(DateTimeOffset) },
			{ "timespan", typeof(TimeSpan) }
		};

		#endregion
	}
}
