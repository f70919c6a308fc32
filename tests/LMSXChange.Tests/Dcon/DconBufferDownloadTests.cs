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
    /// The 7017mC logger download walks the module buffer from the newest record down to First
    /// Buffer Index; with First Buffer Index 0 the walk must end there, not wrap to 0xFFFFFFFF. A
    /// range whose buffer indexes cannot be read is left, not retried at full speed. Records with
    /// no enabled channel of the point build no record and are walked past.
    /// </summary>
    public class DconBufferDownloadTests
    {
        [Fact]
        public void IcpDas7017mCPoint_DownloadsTheModuleBufferNewestFirstAndStopsAtTheOldest()
        {
            var module = new DconModuleState(1, "7017mC16", 16) { BufferCommand = 1, OverwriteMode = 1 };
            var start = new DateTime(2026, 1, 2, 3, 4, 0);
            for (int i = 0; i < 3; i++)
                module.AddRecord(start.AddSeconds(30 * i), Enumerable.Range(0, 16).Select(c => c + i / 10.0).ToArray());
            var id = Guid.NewGuid();
            var records = new List<IDeviceRecord>();

            using (var server = new DconModuleServer(module))
            using (var connection = DconDriverTests.Connect(server))
            using (var point = new IcpDas7017mCPoint())
            {
                var driver = new Dcon7017mCDriver();
                driver.LoadDriver(connection, 1);
                point.Load(id, Guid.Empty, driver, new MemorySettingCacheFactory { Instruments = { new Instrument { Id = id } } }, null, new MockLogger(), new MockConfigurationProvider());
                point.OnNewSample += r => { lock (records) records.Add(r); };
                point.ChangeSettings(new Dictionary<string, string> { { "Analog Channel 1 Line Number", "3" } });
                Assert.True(point.Initialize());

                Assert.True(point.StartFullCacheDownload());
                // A live scan may send a record meanwhile, and then fetch the records older than
                // the one it read as a gap: only the first walk's (historic) records count.
                Func<List<IDeviceRecord>> historic = () => { lock (records) return records.Where(r => r.Type == SampleType.Historic.ToString()).ToList(); };
                for (int wait = 0; wait < 100 && historic().Count < 3; wait++)
                    Thread.Sleep(100);
                Thread.Sleep(500);

                var downloaded = historic().Take(3).ToList();
                Assert.Equal(new[] { "3.2", "3.1", "3" }, downloaded.Select(r => ((ChannelRecord)r.Channels.Single()).Value));
                Assert.Equal(start, downloaded.Last().TimeStamp.Value.DateTime);

                Assert.DoesNotContain("$01LRFFFFFFFF", module.Received);
            }
        }

        [Fact]
        public void IcpDas7017mCPoint_WalksPastRecordsOfADisabledChannel()
        {
            // The module logs every line but line 3, the one the point's channel is on.
            var module = new DconModuleState(1, "7017mC16", 16) { BufferCommand = 1, OverwriteMode = 1, ChannelsEnabled = 0xFFF7 };
            var start = new DateTime(2026, 1, 2, 3, 4, 0);
            for (int i = 0; i < 3; i++)
                module.AddRecord(start.AddSeconds(30 * i), Enumerable.Range(0, 16).Select(c => c + i / 10.0).ToArray());
            var id = Guid.NewGuid();

            using (var server = new DconModuleServer(module))
            using (var connection = DconDriverTests.Connect(server))
            using (var point = new IcpDas7017mCPoint())
            {
                var driver = new Dcon7017mCDriver();
                driver.LoadDriver(connection, 1);
                point.Load(id, Guid.Empty, driver, new MemorySettingCacheFactory { Instruments = { new Instrument { Id = id } } }, null, new MockLogger(), new MockConfigurationProvider());
                point.ChangeSettings(new Dictionary<string, string> { { "Analog Channel 1 Line Number", "3" } });
                Assert.True(point.Initialize());

                Assert.True(point.StartFullCacheDownload());
                for (int wait = 0; wait < 100 && !module.Received.Contains("$01LR00000000"); wait++)
                    Thread.Sleep(100);

                // No record is built for the disabled channel; the walk still goes down to the
                // oldest record instead of retrying the newest and leaving the range.
                Assert.Contains("$01LR00000000", module.Received);
            }
        }

        [Fact]
        public void IcpDas7017mCPoint_LeavesARangeQueuedWhileItHasNoDriver()
        {
            var module = new DconModuleState(1, "7017mC16", 16) { BufferCommand = 1, OverwriteMode = 1 };
            var id = Guid.NewGuid();

            using (var server = new DconModuleServer(module))
            using (var connection = DconDriverTests.Connect(server))
            using (var point = new IcpDas7017mCPoint())
            {
                var driver = new Dcon7017mCDriver();
                driver.LoadDriver(connection, 1);
                point.Load(id, Guid.Empty, driver, new MemorySettingCacheFactory { Instruments = { new Instrument { Id = id } } }, null, new MockLogger(), new MockConfigurationProvider());
                point.ChangeSettings(new Dictionary<string, string> { { "Analog Channel 1 Line Number", "3" } });
                Assert.True(point.Initialize());

                // As TalkToInstrument leaves the point once the module has stopped answering.
                point.Driver = null;
                Assert.True(point.StartFullCacheDownload());
                Thread.Sleep(1000);

                // The worker has gone back to waiting on an empty queue.
                Assert.False(point.Structure.Status.Buffering);
            }
        }
    }
}
