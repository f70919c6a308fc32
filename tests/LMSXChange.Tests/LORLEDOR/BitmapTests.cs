using System.Collections.Generic;
using System.Linq;
using LORLEDOR.DataStructures;
using Xunit;

namespace LMSXChange.Tests.Lorledor
{
    public class BitmapTests
    {
        [Fact]
        public void BitmapOptionsRoundTripThroughSettings()
        {
            // The points store a bitmap as one setting per option among the instrument's other
            // settings, and read it back by its setting name.
            var status = new Bitmap { Options = new Dictionary<string, int> { ["Running"] = 0, ["Sampling"] = 1, ["Device Error"] = 5 } };
            status.SetOption("Sampling", true);
            status.SetOption("Device Error", true);
            var other = new Bitmap { Options = new Dictionary<string, int> { ["Running"] = 0 }, Data = 1 };
            var settings = Bitmap.GetSettingsFromBitmap("Device Status", status)
                .Concat(Bitmap.GetSettingsFromBitmap("Device Options", other))
                .Append(new KeyValuePair<string, string>("Model Name", "REMOTE"))
                .ToList();

            var read = Bitmap.GetBitmapFromSettings(settings, "Device Status");

            Assert.Equal(status.Data, read.Data);
            Assert.Equal(status.Options.OrderBy(o => o.Key), read.Options.OrderBy(o => o.Key));
            Assert.False(read.OptionEnabled("Running"));
            Assert.True(read.OptionEnabled("Device Error"));
        }
    }
}
