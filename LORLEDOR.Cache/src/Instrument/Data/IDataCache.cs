using System;

namespace LORLEDOR.Cache.Instrument.Data
{
    public interface IDataCacheFactory : IDisposable
    {
        IDataCache CreateDataCache(bool useStateless = false);
    }

    /// <summary>
    /// The stored records of the instruments.
    /// </summary>
    public interface IDataCache : IDisposable
    {
        /// <summary>
        /// The time of the newest stored record at the location, or null when there is none.
        /// </summary>
        DateTimeOffset? SelectLatestRecordTimestamp(int? location = null, LORLEDOR.Cache.Instrument.Setting.Instrument instrument = null);
    }

    /// <summary>
    /// Stored settings of a channel.
    /// </summary>
    public class ChannelSetting
    {
    }

    /// <summary>
    /// Stored settings of an instrument, as recorded with its data.
    /// </summary>
    public class InstrumentSetting
    {
    }

    /// <summary>
    /// Stored status of an instrument, as recorded with its data.
    /// </summary>
    public class InstrumentStatus
    {
    }

    public enum DataQuality
    {
        Good,
        Bad,
    }
}
