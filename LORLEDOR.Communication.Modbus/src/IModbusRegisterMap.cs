/*
 * Declares a register map contract: settings looked up by name, loaded from XML or a register
 * range, with conversion between raw bytes and values.
 */
namespace LORLEDOR.Communication.Modbus
{
    using LORLEDOR.Core;
    using System.Collections.Generic;

    public interface IModbusRegisterMap
    {
        IDictionary<string, IModbusSetting> AvailableSettings { get; }

        void Load(System.Xml.Linq.XDocument registerMapXml);

        bool LoadRegisterRange(int numberOfRegisters, int startingRegister, int endingRegister, string prefix, string dataType);

        IModbusSetting GetSetting(string name);

        IByteConverter ByteConverter { get; }

        /// <summary>
        /// Each conversion accepts either a setting name or the setting object itself.
        /// </summary>
        object ConvertBytes(string setting, byte[] data);

        object ConvertBytes(IModbusSetting setting, byte[] data);

        byte[] ConvertToBytes<T>(string setting, T value);

        byte[] ConvertToBytes<T>(IModbusSetting setting, T value);

        IDictionary<string, System.Type> DataTypeTable { get; }

        EndianType Endian { get; }

        System.Xml.Linq.XDocument RegisterMapXml { get; }
    }
}
