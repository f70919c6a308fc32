using System;
using System.Collections.Generic;
using System.Linq;
using LORLEDOR.Communication.IcpDas.Dcon;
using LORLEDOR.Communication.IcpDas.Dcon.DataTypes;
using LORLEDOR.Core;
using LORLEDOR.DataStructures;
using LORLEDOR.Instrument.Driver.IcpDas.Dcon_7017;
using LORLEDOR.Instrument.Driver.IcpDas.Dcon_7017mC.Concretes;
using LORLEDOR.Instrument.Driver.IcpDas.Dcon_7045;
using LORLEDOR.Instrument.Driver.IcpDas.Dcon_7067;
using Xunit;

namespace LMSXChange.Tests.Dcon
{
    public class DconConverterTests
    {
        private static DconSetting Setting(string name, Type type, object data = null)
        {
            return new DconSetting { Name = name, DataType = type, Data = data };
        }

        [Fact]
        public void Module7017mCConverter_TurnsBufferRecordIntoChannelValuesAndTime()
        {
            var converter = new Module7017mCAsciiConverter();
            var module = converter.ConvertAscii(null, Setting("Module Configuration", typeof(IModuleConfiguration)), "!011A0600");
            var channels = Enumerable.Range(0, 16).ToDictionary(i => string.Format("Channel {0:000} Data Configuration", i), i => (ISetting)Setting("x", typeof(string), "1A"));
            converter.LoadChanelDataChannel(Setting("Module Configuration", typeof(IModuleConfiguration), module), channels);

            // 16 fields of 12 characters, then 2026-01-02 03:04:05 as seconds since 1970 in hex.
            string record = string.Concat(Enumerable.Range(0, 16).Select(i => (i + 0.25).ToString("+00000.00000", System.Globalization.CultureInfo.InvariantCulture)))
                + ((int)(new DateTime(2026, 1, 2, 3, 4, 5) - new DateTime(1970, 1, 1)).TotalSeconds).ToString("X8");
            var data = (Dictionary<string, object>)converter.ConvertAscii(null, Setting("Buffer Data", typeof(IList<KeyValuePair<int, double>>)), record);

            Assert.Equal(new DateTime(2026, 1, 2, 3, 4, 5), data["TimeStamp"]);
            var values = (IList<KeyValuePair<int, double>>)data["ChannelList"];
            Assert.Equal(16, values.Count);
            Assert.Equal(3.25, values.Single(v => v.Key == 3).Value);
            Assert.Null(converter.ConvertAscii(null, Setting("Buffer Data", typeof(IList<KeyValuePair<int, double>>)), record.Substring(1)));
        }

        [Fact]
        public void Module7017mCConverter_BuildsTheValuesItsPointWrites()
        {
            var converter = new Module7017mCAsciiConverter();

            Assert.Equal("005", converter.ConvertToAscii(null, Setting("Sample Time", typeof(uint)), new TimeSpan(0, 0, 5)));
            // A sample time the point leaves as read from the module is written back as it was.
            Assert.Equal("005", converter.ConvertToAscii(null, Setting("Sample Time", typeof(uint)), converter.ConvertAscii(null, Setting("Sample Time", typeof(uint)), "005")));
            Assert.Equal("0000001F", converter.ConvertToAscii(null, Setting("Reading Index", typeof(uint)), 31u));
            Assert.Equal("1", converter.ConvertToAscii(null, Setting("Buffer Command", typeof(uint)), 1));
            Assert.Equal("07", converter.ConvertToAscii(null, Setting("Channel 003 Data Configuration", typeof(string)), "07"));
            Assert.Equal("FFFF", converter.ConvertToAscii(null, Setting("Channels Enabled", typeof(IBitmap)), new Bitmap { Data = 0xFFFF, Options = Enumerable.Range(0, 16).ToDictionary(i => "Analog Line " + i.ToString("000"), i => i) }));
            // A channel's range is read from a five-character "!AArr" reply only.
            Assert.Equal("07", converter.ConvertAscii(null, Setting("Channel 003 Data Configuration", typeof(string)), "!0107"));
            Assert.Null(converter.ConvertAscii(null, Setting("Channel 003 Data Configuration", typeof(string)), "!01C3R07"));
        }

        [Theory]
        [InlineData(DataFormat.EngineeringUnits, "+05.000-01.500+20.000", 20.0)]
        [InlineData(DataFormat.PercentOfFullScale, "+025.00-007.50+100.00", 20.0)]
        [InlineData(DataFormat.TwosComplementHex, "1000F4007FFF", 20.0)]
        public void Module7017Converter_TurnsAllChannelReplyIntoInputValues(DataFormat format, string reply, double thirdChannel)
        {
            var configuration = new DataUtility().GetDataConfiguration("0D", format);
            var values = (IList<KeyValuePair<int, double>>)new Module7017AsciiConverter().ConvertAscii(configuration, Setting("All Channel Data", typeof(IList<KeyValuePair<int, double>>)), reply);

            Assert.Equal(new[] { 0, 1, 2 }, values.Select(v => v.Key));
            Assert.Equal(thirdChannel, new DataUtility().CalculateInputValue(values[2].Value, configuration), 2);
            Assert.True(new DataUtility().CalculateInputValue(values[1].Value, configuration) < 0);
        }

        [Fact]
        public void Module7017Converter_ReadsModuleConfigurationInTheFormItWrites()
        {
            var converter = new Module7017AsciiConverter();
            var setting = Setting("Module Configuration", typeof(IModuleConfiguration));
            var configuration = (IModuleConfiguration)converter.ConvertAscii(null, setting, "1A0642");

            Assert.Equal("mA", configuration.Configuration.InputType);
            Assert.Equal(20.0, configuration.Configuration.InputMaximum);
            Assert.True(configuration.DataSettings.OptionEnabled("Checksum Enabled"));
            Assert.Equal(DataFormat.TwosComplementHex, configuration.Configuration.DataFormat);
            Assert.Equal("1A0642", converter.ConvertToAscii(null, setting, configuration));
            Assert.Null(converter.ConvertAscii(null, setting, "1A06"));
        }

        [Fact]
        public void OutputConverters_ReadAndWriteTheOutputLines()
        {
            var setting = Setting("All Channel Data", typeof(IBitmap));

            Assert.Equal(0x0105, new Module7045AsciiConverter().ConvertAscii(null, setting, "0105"));
            Assert.Equal("0105", new Module7045AsciiConverter().ConvertToAscii(null, setting, new Bitmap { Data = 0x0105 }));
            Assert.Equal(165, new Module7067AsciiConverter().ConvertAscii(null, setting, "A500"));
            Assert.Equal("05", new Module7067AsciiConverter().ConvertToAscii(null, setting, new Bitmap { Data = 5 }));
        }
    }
}
