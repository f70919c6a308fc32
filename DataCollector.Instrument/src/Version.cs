using System.Reflection;

namespace DataCollector.Instrument
{
    /// <summary>
    /// Version
    /// </summary>
    public class Version
    {
        /// <summary>
        /// DataCollector.Instrumentのバージョンを返す
        /// </summary>
        public System.Version DataCollector_Instrument => Assembly.GetAssembly(typeof(Version)).GetName().Version;
        /// <summary>
        /// LORLEDOR.Instrumentのバージョンを返す
        /// </summary>
        public System.Version LORLEDOR_Instrument => Assembly.GetAssembly(typeof(LORLEDOR.Instruments.IInstrumentController)).GetName().Version;
        /// <summary>
        /// LORLEDOR.Instrument.Classのバージョンを返す
        /// </summary>
        public System.Version LORLEDOR_Instrument_Class => Assembly.GetAssembly(typeof(LORLEDOR.Instrument.Class.IPointManager)).GetName().Version;
    }
}
