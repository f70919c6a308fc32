using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using global::BrivaTia.v200.Concretes;
using global::BrivaTia.v200.CsvFileFormat;
using global::BrivaTia.v200.LSDxFileFormat;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using SharpCompress.Compressors.Xz;
using Xunit;
using XZ.NET;

namespace LMSXChange.Tests.InstrumentVersions
{
    /// <summary>
    /// Data files imported as SelectInstrumentPanel/DataFileImporterViewModel read them: LSDx and
    /// LSRx (xz, line-checksummed JSON; the legacy LSD only wraps LSDx) and the CSV export.
    /// </summary>
    public class DataFileTests
    {
        private static readonly JObject Header = new JObject
        {
            ["version"] = 2.0,
            ["firmware"] = "2.6.1",
            ["totalRecords"] = 2,
            ["totalAuditTrail"] = 1,
            ["calibration"] = new JObject { ["instrumentParam"] = new JObject { ["model"] = "GalriNor 3016", ["serialNumber"] = 20461 } }
        };

        private static JObject Sample(int minute, int count) => new JObject
        {
            ["timestamp"] = new DateTime(2024, 3, 1, 8, minute, 0, DateTimeKind.Utc),
            ["location"] = new JObject { ["name"] = "Fill line", ["locationNumber"] = 1 },
            ["channelLabels"] = new JArray("0.5", "5.0"),
            ["channelData"] = new JArray(count, 1)
        };

        private static string Line(JToken json)
        {
            var text = json.ToString(Newtonsoft.Json.Formatting.None);
            return text + LSRxFile.CalculateCheckSum(text);
        }

        [Fact]
        public async Task LsdxFileIsReadIntoSamplesAndAuditTrails()
        {
            var lines = new[]
            {
                Line(Header), Line(Sample(1, 100)), Line(Sample(2, 200)),
                Line(new JObject { ["collection"] = "recipe", ["message"] = "changed", ["timestamp"] = new DateTime(2024, 3, 1, 9, 0, 0, DateTimeKind.Utc) })
            };
            var bytes = Encoding.UTF8.GetBytes(string.Join("\n", lines) + "\n");

            IDataFile file = new LSDxFile(new StreamReader(new XZInputStream(new MemoryStream(Xz(bytes)))));

            Assert.True(await file.ParseFile());
            Assert.Equal("2.6.1", file.FileHeader.Firmware);
            Assert.Equal("GalriNor 3016", file.FileHeader.Calibration.InstrumentParam.Model);
            Assert.Equal(new[] { 100, 200 }, file.Samples.Select(s => s.channelData[0]));
            Assert.Equal("Fill line", file.Samples[0].location.name);
            Assert.Equal("changed", Assert.Single(file.AuditTrails).Message);
        }

        [Fact]
        public async Task LsrxFileIsReadIntoTheReportSamples()
        {
            var report = new JObject { ["name"] = "ISO 14644", ["channelData"] = new JArray(Sample(1, 100)) };
            var text = Line(Header) + "\n" + Line(report) + "\n";

            var file = new LSRxFile(new MemoryStream(Xz(Encoding.UTF8.GetBytes(text))));

            Assert.True(await file.ParseFile());
            Assert.Equal(100, Assert.Single(file.Samples).channelData[0]);
            Assert.Equal("ISO 14644", (string)file.Report["name"]);
        }

        [Fact]
        public async Task LsrxFileOfANewerVersionIsRefused()
        {
            var header = (JObject)Header.DeepClone();
            header["version"] = 3.0;
            var report = new JObject { ["name"] = "ISO 14644", ["channelData"] = new JArray(Sample(1, 100)) };
            var file = new LSRxFile(new StreamReader(new MemoryStream(Encoding.UTF8.GetBytes(Line(header) + "\n" + Line(report) + "\n"))));

            Assert.False(await file.ParseFile());
        }

        [Fact]
        public void SampleKeepsItsAnalogUnitsThroughJson()
        {
            var sample = new SimplifiedSample
            {
                analogLabels = new ObservableCollection<string> { "Temp" },
                analogData = new ObservableCollection<double?> { 21.5 },
                analogDataUnits = new ObservableCollection<string> { "C" }
            };

            var copy = JsonConvert.DeserializeObject<SimplifiedSample>(JsonConvert.SerializeObject(sample));

            Assert.Equal(new[] { "C" }, copy.analogDataUnits);
        }

        [Fact]
        public async Task BadChecksumIsRefused()
        {
            var good = Line(Sample(1, 100));
            var tampered = good.Replace("100", "900");
            var lsdx = new LSDxFile(new StreamReader(new MemoryStream(Encoding.UTF8.GetBytes(Line(Header) + "\n" + tampered + "\n"))));
            var badHeader = new LSRxFile(new StreamReader(new MemoryStream(Encoding.UTF8.GetBytes(Line(Header).Replace("2.6.1", "2.6.9") + "\n"))));

            Assert.False(await lsdx.ParseFile());
            Assert.Null(badHeader.ParseHeader());
        }

        [Fact]
        public async Task CsvExportIsReadIntoSamples()
        {
            var csv = "Model: GalriNor 3016\nSerial Number: 20461\nFlow Rate: 1 CFM\n\n" +
                      "Timestamp,Location,Sample (s),Group,Alarm,0.5,5.0,Temperature\n" +
                      "2024-03-01 08:01:00,Fill line,60,Room A,None,100,1,21.5 C\n" +
                      "2024-03-01 08:02:00,Fill line,60,Room A,Alarm,200,2,21.6 C\n";

            var file = new CsvFile(new StreamReader(new MemoryStream(Encoding.UTF8.GetBytes(csv))));

            Assert.True(await file.ParseFile());
            Assert.Equal(2, file.Samples.Count);
            Assert.Equal(new[] { "0.5", "5.0" }, file.Samples[1].channelLabels);
            Assert.Equal(new[] { 200, 2 }, file.Samples[1].channelData);
            Assert.True(file.Samples[1].recordStatus.alarm);
            Assert.Equal("Room A", file.Samples[0].group.Name);
        }

        [Fact]
        public async Task CsvWithOnlyNormalizedColumnsGetsLabelsForItsData()
        {
            var csv = "Model: GalriNor 3016\nSerial Number: 20461\nFlow Rate: 1 CFM\n\n" +
                      "Timestamp,Location,Sample (s),0.5/ft³\n" +
                      "2024-03-01 08:01:00,Fill line,60,11\n";

            var file = new CsvFile(new StreamReader(new MemoryStream(Encoding.UTF8.GetBytes(csv))));

            Assert.True(await file.ParseFile());
            var sample = Assert.Single(file.Samples);
            Assert.Equal(new[] { "0.5" }, sample.channelLabels);
            Assert.Single(sample.channelData);
            Assert.Single(sample.validChannels);
            Assert.Single(sample.alarmStatus.alarmHigh);
        }

        /// <summary>
        /// An .xz container holding the bytes as stored (uncompressed) LZMA2 chunks, with a CRC32
        /// check: enough for the xz reader of the import.
        /// </summary>
        private static byte[] Xz(byte[] data)
        {
            var output = new MemoryStream();
            void Write(params byte[] bytes) => output.Write(bytes, 0, bytes.Length);
            void WriteCrc(byte[] bytes) => Write(BitConverter.GetBytes(Crc32.Compute(bytes)));

            Write(0xFD, 0x37, 0x7A, 0x58, 0x5A, 0x00);
            var streamFlags = new byte[] { 0x00, 0x01 };
            Write(streamFlags);
            WriteCrc(streamFlags);

            var blockHeader = new byte[] { 0x02, 0x00, 0x21, 0x01, 0x00, 0x00, 0x00, 0x00 };
            Write(blockHeader);
            WriteCrc(blockHeader);
            long compressedSize = 0;
            for (var offset = 0; offset < data.Length; offset += 0x10000)
            {
                var size = Math.Min(0x10000, data.Length - offset);
                Write(offset == 0 ? (byte)0x01 : (byte)0x02, (byte)((size - 1) >> 8), (byte)(size - 1));
                output.Write(data, offset, size);
                compressedSize += 3 + size;
            }
            Write(0x00);
            compressedSize++;
            while (compressedSize % 4 != 0)
            {
                Write(0x00);
                compressedSize++;
            }
            WriteCrc(data);

            var index = new List<byte> { 0x00, 0x01 };
            index.AddRange(VarInt(12 + UnpaddedPayload(data.Length) + 4));
            index.AddRange(VarInt(data.Length));
            while (index.Count % 4 != 0)
                index.Add(0x00);
            Write(index.ToArray());
            WriteCrc(index.ToArray());

            var footer = BitConverter.GetBytes((uint)((index.Count + 4) / 4 - 1)).Concat(streamFlags).ToArray();
            WriteCrc(footer);
            Write(footer);
            Write(0x59, 0x5A);
            return output.ToArray();
        }

        private static long UnpaddedPayload(int length) => (length + 0xFFFF) / 0x10000 * 3 + length + 1;

        private static IEnumerable<byte> VarInt(long value)
        {
            while (value >= 0x80)
            {
                yield return (byte)(value | 0x80);
                value >>= 7;
            }
            yield return (byte)value;
        }
    }
}
