using System.Threading.Tasks;
using BrivaTia.Communication.Concretes;
using BrivaTia.Communication.Interfaces;

namespace BrivaTia.Communication
{
    /// <summary>
    /// What every instrument driver (v101 to v260) offers, whatever its firmware.
    /// </summary>
    public interface IGalriNorInstrumentBase : IGalriNorInstrumentInfo
    {
        Task<AutoDiscoverResponse> GetInstrumentInfo(int timeout = 0, bool enableJsonExceptions = false);

        /// <summary>
        /// Null when the instrument does not tell.
        /// </summary>
        Task<bool?> GetRemoteMode(int timeout = 0, bool enableJsonExceptions = false);

        Task<string> SetRemoteControl(bool enableRemoteMode, int timeout = 0, bool enableJsonExceptions = false);

        Task<bool> Close(bool enableLocalMode = true, bool logout = false, bool enableJsonExceptions = false);
    }

    public static class GalriNorInstrumentBaseExtensions
    {
        /// <summary>
        /// Closes a persistent connection: clearBufferThroughSource hands the instrument back to
        /// its own (local) control, clearBufferThroughImmediately ends the login with it.
        /// </summary>
        public static Task<bool> Close(this IGalriNorInstrumentBase instrument, bool clearBufferThroughSource, bool clearBufferThroughImmediately)
        {
            return instrument.Close(enableLocalMode: clearBufferThroughSource, logout: clearBufferThroughImmediately);
        }
    }
}
