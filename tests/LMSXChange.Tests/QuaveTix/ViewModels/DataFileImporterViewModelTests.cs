using System;
using System.IO;
using System.Text;
using System.Threading.Tasks;
using BrivaTia.v200.Concretes;
using BrivaTia.v200.LSDxFileFormat;
using Newtonsoft.Json.Linq;
using QuaveTix.ViewModels;
using Xunit;

namespace LMSXChange.Tests.QuaveTix.ViewModels
{
    /// <summary>
    /// The import window's view model, handed each file with the source SelectInstrumentPanel
    /// names for its extension (LSDx and LSRx already decompressed, as the panel does).
    /// </summary>
    public class DataFileImporterViewModelTests
    {
        private static string Line(JObject json)
        {
            var text = json.ToString(Newtonsoft.Json.Formatting.None);
            return text + LSRxFile.CalculateCheckSum(text);
        }

        [Fact]
        public async Task EachSourceOfTheSelectPanelReadsItsFile()
        {
            var header = Line(new JObject
            {
                ["version"] = 2.0, ["firmware"] = "2.6.1", ["totalRecords"] = 1,
                ["calibration"] = new JObject { ["instrumentParam"] = new JObject { ["model"] = "GalriNor 3016", ["serialNumber"] = 20461 } }
            });
            var sample = new JObject
            {
                ["timestamp"] = new DateTime(2024, 3, 1, 8, 1, 0, DateTimeKind.Utc),
                ["channelLabels"] = new JArray("0.5", "5.0"),
                ["channelData"] = new JArray(100, 1)
            };
            var lsdx = header + "\n" + Line(sample) + "\n";
            var lsrx = header + "\n" + Line(new JObject { ["name"] = "ISO 14644", ["channelData"] = new JArray(sample) }) + "\n";
            var csv = "Model: GalriNor 3016\nSerial Number: 20461\nFlow Rate: 1 CFM\n\n" +
                      "Timestamp,Location,Sample (s),0.5,5.0\n2024-03-01 08:01:00,Fill line,60,100,1\n";

            foreach (var (source, text) in new[] { (InstrumentDataSource.LSDxFile, lsdx), (InstrumentDataSource.LSRxFile, lsrx), (InstrumentDataSource.LSD, lsdx), (InstrumentDataSource.Csv, csv) })
            {
                var viewModel = new DataFileImporterViewModel(new StreamReader(new MemoryStream(Encoding.UTF8.GetBytes(text))), source);

                Assert.True(await viewModel.Init(), source.ToString());
                Assert.Equal(100, Assert.Single(viewModel.DataRecords).channelData[0]);
                // The report's samples are read once: DataImportHelper skips the report's channel
                // data for this source.
                Assert.Equal(source == InstrumentDataSource.EventdB, viewModel.ComplianceReports != null);
            }
        }
    }
}
