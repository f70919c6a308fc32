/*
 * Stands in for a data cache when a point is loaded with mock factories. Dispose does nothing and
 * SelectLatestRecordTimestamp always returns null; every other member throws
 * NotImplementedException, so any path that stores, hashes or queries data through this cache
 * fails at its first call.
 */
using System;
using System.Collections.Generic;
using LORLEDOR.Cache.Instrument.Data;
using LORLEDOR.Core;
using LORLEDOR.DataStructures;
using ChannelSetting = LORLEDOR.Cache.Instrument.Data.ChannelSetting;
using InstrumentSetting = LORLEDOR.Cache.Instrument.Data.InstrumentSetting;
using InstrumentStatus = LORLEDOR.Cache.Instrument.Data.InstrumentStatus;
using Instrument = LORLEDOR.Cache.Instrument.Setting.Instrument;

namespace LegacyPortableDriver.Concretes
{
    public class MockDataCache : IDataCache
    {
        #region IDataCache Members

        /// <summary>
        /// There is nothing to release, since the class keeps no fields, so disposing it more than
        /// once has no effect.
        /// </summary>
        public void Dispose()
        {
        }

        /// <summary>
        /// Transactions are unsupported: a caller that wraps its writes in BeginTransaction stops
        /// here, before reaching Commit or RollBack.
        /// </summary>
        public void BeginTransaction()
        {
            throw new NotImplementedException();
        }

        public void Commit()
        {
            throw new NotImplementedException();
        }

        public void RollBack()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Channel creation throws, so no channel can be stored in this cache.
        /// </summary>
        public Channel CreateChannel(int identifier,
                                     string channelType,
                                     string name,
                                     string label,
                                     bool enabled,
                                     Instrument instrument,
                                     IList<KeyValuePair<string, string>> settings)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Record creation throws too, as do the stateless sample and stateless channel record
        /// methods further down.
        /// </summary>
        public ChannelRecord CreateChannelRecord(Guid channelId,
                                                 Guid channelSettingsId,
                                                 double value,
                                                 DataQuality quality,
                                                 string alarmStatus,
                                                 DateTime? recordedAt)
        {
            throw new NotImplementedException();
        }

        public ChannelSetting CreateChannelSetting(Channel channel, IList<KeyValuePair<string, string>> settings)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Creating an instrument, or its setting and status rows below, throws, so no instrument
        /// can be registered here.
        /// </summary>
        public Instrument CreateInstrument(string serialNumber,
                                           string model,
                                           string productName,
                                           int location,
                                           IList<KeyValuePair<string, string>> settings,
                                           IList<KeyValuePair<string, string>> status)
        {
            throw new NotImplementedException();
        }

        public InstrumentSetting CreateInstrumentSetting(Instrument instrument,
                                                         IList<KeyValuePair<string, string>> settings)
        {
            throw new NotImplementedException();
        }

        public InstrumentStatus CreateInstrumentStatus(Instrument instrument,
                                                       IList<KeyValuePair<string, string>> status)
        {
            throw new NotImplementedException();
        }

        public Property CreateProperty(string value)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Both overloads, for channel settings and for instrument settings, throw whatever the
        /// input.
        /// </summary>
        public IList<ChannelSettingKeyValue> CreateSettingKeyValues(ChannelSetting instrumentSetting,
                                                                    IList<KeyValuePair<string, string>> settings)
        {
            throw new NotImplementedException();
        }

        public IList<InstrumentSettingKeyValue> CreateSettingKeyValues(InstrumentSetting instrumentSetting,
                                                                       IList<KeyValuePair<string, string>> settings)
        {
            throw new NotImplementedException();
        }

        public Sample CreateStatelessSample(IDeviceRecord record, Instrument instrument)
        {
            throw new NotImplementedException();
        }

        public ChannelRecord CreateStatelessChannelRecord(Sample sample,
                                                          Guid channelId,
                                                          Guid channelSettingsId,
                                                          double value,
                                                          IEnumerable<string> faults,
                                                          string alarmStatus,
                                                          DateTimeOffset? recordedAt)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Hashing is unsupported for list input and for object input alike.
        /// </summary>
        public Guid GetHash<T>(IList<T> data)
        {
            throw new NotImplementedException();
        }

        public Guid GetHash(object data)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Lookups that return channels, records, counts or instruments all throw; only the
        /// latest-timestamp query answers.
        /// </summary>
        public Channel SelectChannel(string serialNumber,
                                     int identifier,
                                     string channelType)
        {
            throw new NotImplementedException();
        }

        public IEnumerable<IDeviceRecord> SelectDeviceRecords(int location,
                                                              DateTime? startDate = null,
                                                              DateTime? endDate = null,
                                                              bool timeStampDescending = false,
                                                              int page = 1,
                                                              int pageSize = 100)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Even the count throws rather than returning 0.
        /// </summary>
        public int DeviceRecordCount(int? location = null,
                                     DateTime? startDate = null,
                                     DateTime? endDate = null)
        {
            throw new NotImplementedException();
        }

        public Instrument SelectInstrument(string serialNumber = null,
                                           int? location = null)
        {
            throw new NotImplementedException();
        }

        public IEnumerable<Instrument> SelectInstruments(string serialNumber = null,
                                                         int? location = null)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Always null, whatever the location or instrument; it is the one query here that returns
        /// a value instead of throwing.
        /// </summary>
        public DateTimeOffset? SelectLatestRecordTimestamp(int? location = null,
                                                           Instrument instrument = null)
        {
            return null;
        }

        public IEnumerable<IDeviceRecord> SelectRecordsByTimestamp(DateTime timeStamp, int? location = null)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Throws instead of answering false.
        /// </summary>
        public bool RecordExists(DateTime timeStamp, int location)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Updates throw in the same way as the create methods.
        /// </summary>
        public Channel UpdateChannel(int identifier,
                                     string channelType,
                                     string name,
                                     string label,
                                     bool enabled,
                                     Instrument instrument,
                                     IList<KeyValuePair<string, string>> settings)
        {
            throw new NotImplementedException();
        }

        public Instrument UpdateInstrument(string serialNumber,
                                           string model,
                                           string productName,
                                           int location,
                                           IList<KeyValuePair<string, string>> settings,
                                           IList<KeyValuePair<string, string>> status)
        {
            throw new NotImplementedException();
        }

        #endregion
    }
}
