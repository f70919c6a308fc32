using LORLEDOR.Communication.IcpDas.Dcon;

namespace LORLEDOR.Instrument.Driver
{
    /// <summary>
    /// A driver for an ICP DAS module reached through DCON commands.
    /// </summary>
    public interface IDconDriver : IDriver
    {
        /// <summary>
        /// Turns reply text into setting values and back, for this module type.
        /// </summary>
        DconAsciiConverter DataConverter { get; }
    }
}
