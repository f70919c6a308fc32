using BrivaTia.Communication.Concretes;

namespace BrivaTia.Communication.Interfaces
{
    /// <summary>
    /// Anything that holds the discovery answer of the instrument it talks to.
    /// </summary>
    public interface IGalriNorInstrumentInfo
    {
        AutoDiscoverResponse InstrumentInfo { get; }
    }
}
