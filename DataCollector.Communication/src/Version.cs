/*
 * Reports the assembly versions of this library and three communication libraries, each read from
 * the assembly that defines a chosen type.
 */
using System;
using System.Reflection;

namespace DataCollector.Communication
{
    public class Version
    {
        /// <summary>
        /// Reflection runs again on every read, since nothing is cached.
        /// </summary>
        public System.Version DataCollector_Core => Assembly.GetAssembly(typeof(DataCollector.Communication.Version)).GetName().Version;
        public System.Version LORLEDOR_Communication => Assembly.GetAssembly(typeof(LORLEDOR.Communication.IConnectionPoint)).GetName().Version;
        /// <summary>
        /// Each interface named here only selects the assembly that defines it.
        /// </summary>
        public System.Version LORLEDOR_Communication_IcpDas_Dcon => Assembly.GetAssembly(typeof(LORLEDOR.Communication.IcpDas.Dcon.IDconConnection)).GetName().Version;
        public System.Version LORLEDOR_Communication_Modbus => Assembly.GetAssembly(typeof(LORLEDOR.Communication.Modbus.IModbusConnection)).GetName().Version;
    }
}
