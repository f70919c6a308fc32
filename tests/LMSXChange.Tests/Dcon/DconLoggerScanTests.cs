using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using DconModule;
using LegacyPortableDriver.Concretes;
using DataCollectorExample;
using LORLEDOR.Cache.Instrument.Setting;
using LORLEDOR.DataStructures;
using LORLEDOR.Instrument.Class.Concretes;
using LORLEDOR.Instrument.Driver.IcpDas.Dcon_7017mC;
using Xunit;

namespace LMSXChange.Tests.Dcon
{
    /// <summary>
    /// The 7017mC point reads the newest logged record on each scan; each record it sends holds
    /// that record's values and time, not an aggregate over the records read before.
    /// </summary>
    public class DconLoggerScanTests
    {
        [Fact]
        public void IcpDas7017mCPoint_ScanSendsEachNewLoggedRecord()
        {
            var module = new DconModuleState(1, "7017mC16", 16) { BufferCommand = 1, OverwriteMode = 1, SampleTime = 1 };
            module.AddRecord(DateTime.Now.AddSeconds(-2), Enumerable.Range(0, 16).Select(c => c + 0.1).ToArray());
            module.AddRecord(DateTime.Now.AddSeconds(-1), Enumerable.Range(0, 16).Select(c => c + 0.4).ToArray());
            var id = Guid.NewGuid();
            var records = new List<IDeviceRecord>();

            using (var server = new DconModuleServer(module))
            using (var connection = DconDriverTests.Connect(server))
            using (var point = new IcpDas7017mCPoint())
            {
                var driver = new Dcon7017mCDriver();
                driver.LoadDriver(connection, 1);
                point.Load(id, Guid.Empty, driver, new MemorySettingCacheFactory { Instruments = { new Instrument { Id = id } } }, null, new MockLogger(), new MockConfigurationProvider());
                point.OnNewSample += r => { if (r.Type == null) lock (records) records.Add(r); };
                point.ChangeSettings(new Dictionary<string, string> { { "Analog Channel 1 Line Number", "3" }, { "Sample Time", "1" } });
                Assert.True(point.Initialize());
                Assert.True(point.Start());

                for (int wait = 0; wait < 50 && records.Count < 1; wait++)
                    Thread.Sleep(100);
                module.AddRecord(DateTime.Now, Enumerable.Range(0, 16).Select(c => c + 0.9).ToArray());
                for (int wait = 0; wait < 50 && records.Count < 2; wait++)
                    Thread.Sleep(100);
                point.Stop();

                lock (records)
                    Assert.Equal(new[] { "3.4", "3.9" }, records.Take(2).Select(r => ((ChannelRecord)r.Channels.Single()).Value));
            }
        }
    }
}
