using System;
using System.Collections.Generic;
using LORLEDOR.Cache.Instrument.Data;
using LORLEDOR.Cache.Instrument.Setting;
using LORLEDOR.Core;
using LORLEDOR.DataStructures;
using LORLEDOR.Instrument.Driver;

namespace LORLEDOR.Instrument.Class
{
    /// <summary>
    /// An instrument as the data collector keeps it: its driver, structure, stored settings and
    /// the samples and messages it raises.
    /// </summary>
    public interface IInstrumentPoint : IDisposable
    {
        event NewMessage OnNewMessage;

        event NewSample OnNewSample;

        Guid Id { get; }

        IDriver Driver { get; set; }

        IInstrumentStructure Structure { get; set; }

        IInstrument CachedInstrument { get; }

        TimeSpan ClockUpdateTime { get; set; }

        CompatibilityMatch GetDeviceCompatibility(IDriver driver);

        bool Initialize();

        void Load(Guid instrumentId, IDriver driver, ISettingCacheFactory settingFactory, IDataCacheFactory dataFactory, ILogger logger, IConfigurationProvider configProvider);

        void Load(Guid instrumentId, Guid connectionId, IDriver driver, ISettingCacheFactory settingFactory, IDataCacheFactory dataFactory, ILogger logger, IConfigurationProvider configProvider);

        IEnumerable<KeyValuePair<string, bool>> ChangeSettings(IEnumerable<KeyValuePair<string, string>> settings);

        bool SaveSettings();

        bool Start();

        bool Stop();
    }
}
