using System.Globalization;
using System.Threading;
using QuaveTix.Helpers;
using QuaveTix.ViewModels.DataTables;
using Xunit;

namespace LMSXChange.Tests.QuaveTix.ViewModels
{
    /// <summary>
    /// The data table editor's column choices are made from the stored channels: particle sizes
    /// shown in μm and queried by their invariant number, other channels by their label.
    /// </summary>
    public class DataTableColumnTests
    {
        [Theory]
        [InlineData(0.5, null, "0.5 μm", "0.5")]
        [InlineData(null, "TEMP", "TEMP", "TEMP")]
        public void ChannelColumnIsShownAndQueriedByItsSizeOrLabel(double? particleSize, string label, string displayName, string systemName)
        {
            var culture = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
            try
            {
                var column = new ColumnSelectionItem(new Channel { ParticleSize = particleSize, Label = label });
                Assert.Equal(displayName, column.DisplayName);
                Assert.Equal(systemName, column.SystemName);

                // The query name does not follow the user's number format.
                Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
                Assert.Equal(systemName, new ColumnSelectionItem(new Channel { ParticleSize = particleSize, Label = label }).SystemName);
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }
    }
}
