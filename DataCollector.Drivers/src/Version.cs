/*
 * Reports the assembly versions of this driver library and of each instrument driver assembly it
 * references, with one read-only property per assembly. Each property finds the assembly that
 * defines a known type and reads the version from that assembly's name. No state is held, so every
 * read queries the loaded assembly metadata again.
 */
using System;
using System.Reflection;

using LORLEDOR.Instrument.Driver;
using LORLEDOR.Instrument.Driver.Modbus_v149;
using LORLEDOR.Instrument.Driver.Modbus_v150;
using LORLEDOR.Instrument.Driver.IcpDas.Dcon_7067;
using LORLEDOR.Instrument.Driver.IcpDas.Dcon_7052;
using LORLEDOR.Instrument.Driver.IcpDas.Dcon_7045;
using LORLEDOR.Instrument.Driver.IcpDas.Dcon_7017mC;
using LORLEDOR.Instrument.Driver.IcpDas.Dcon_7017;

namespace DataCollector.Drivers
{
    /// <summary>
    /// This class's name hides System.Version inside this namespace, so the property types must be
    /// written fully qualified.
    /// </summary>
    public class Version
    {
        public System.Version DataCollector_Drivers
        {
            get
            {
                // Here typeof(Version) means this class, so the result is this library's own
                // version.
                return Assembly.GetAssembly(typeof(Version)).GetName().Version;
            }
        }
        public System.Version LORLEDOR_Instrument_Driver
        {
            get
            {
                // IDriverManager is used only to locate the core driver assembly.
                return Assembly.GetAssembly(typeof(IDriverManager)).GetName().Version;
            }
        }
        public System.Version LORLEDOR_Instrument_Driver_Modbus_v149
        {
            get
            {
                // Both Modbus namespaces are imported and each defines a ModbusDriver, so the full
                // name is needed to pick the v149 assembly.
                return Assembly.GetAssembly(typeof(LORLEDOR.Instrument.Driver.Modbus_v149.ModbusDriver)).GetName().Version;
            }
        }
        public System.Version LORLEDOR_Instrument_Driver_Modbus_v150
        {
            get
            {
                // The full name is needed here for the same reason, to pick the v150 assembly.
                return Assembly.GetAssembly(typeof(LORLEDOR.Instrument.Driver.Modbus_v150.ModbusDriver)).GetName().Version;
            }
        }
        public System.Version LORLEDOR_Instrument_Driver_Dcon_7067
        {
            get
            {
                return Assembly.GetAssembly(typeof(Dcon7067Driver)).GetName().Version;
            }
        }
        public System.Version LORLEDOR_Instrument_Driver_Dcon_7052
        {
            get
            {
                return Assembly.GetAssembly(typeof(Dcon7052Driver)).GetName().Version;
            }
        }
        public System.Version LORLEDOR_Instrument_Driver_Dcon_7045
        {
            get
            {
                return Assembly.GetAssembly(typeof(Dcon7045Driver)).GetName().Version;
            }
        }
        public System.Version LORLEDOR_Instrument_Driver_Dcon_7017mC
        {
            get
            {
                return Assembly.GetAssembly(typeof(Dcon7017mCDriver)).GetName().Version;
            }
        }
        public System.Version LORLEDOR_Instrument_Driver_Dcon_7017
        {
            get
            {
                return Assembly.GetAssembly(typeof(Dcon7017Driver)).GetName().Version;
            }
        }
    }
}
