using System;
using System.Globalization;
using System.IO;
using System.Text;
using System.Threading;
using QuaveTix.Helpers;
using Telerik.Documents.SpreadsheetStreaming;
using Telerik.Windows.Controls.GridView.SpreadsheetStreamingExport;
using Xunit;

namespace LMSXChange.Tests.QuaveTix.Data
{
    /// <summary>
    /// A data table exported as CSV through TypedSpreadStreamExportRenderer, its cells handed over as
    /// the grid export hands them (after the data table's handler set their values and formats). The
    /// grid export itself takes a WPF grid, which Mono cannot load.
    /// </summary>
    public class DataTableExportTests
    {
        [Fact]
        public void RowsAreWrittenAsCsvWithNumbersTypedNaNLeftOutAndTimestampsInTheExportDateFormat()
        {
            var culture = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
            try
            {
                var renderer = new TypedSpreadStreamExportRenderer();
                var output = new MemoryStream();
                renderer.RegisterWorkbook(output, SpreadStreamExportFormat.Csv);
                void Row(params (object Value, string NumberFormat)[] cells)
                {
                    renderer.CreateRow();
                    foreach (var (value, numberFormat) in cells)
                    {
                        renderer.CreateCell();
                        renderer.SetCellValue(value is string ? DataType.Text : DataType.Number, value);
                        renderer.SetCellFormat(new SpreadCellFormat { NumberFormat = numberFormat });
                        renderer.FinishCell();
                    }
                    renderer.FinishRow();
                }

                Row(("Timestamp", null), ("Location", null), ("0.5 μm", null), ("RH", null));
                Row((new DateTime(2024, 5, 6, 8, 1, 0), TypedSpreadStreamExportRenderer.ExportDateFormat), ("007", null), (300L, "0"), ("45.3%", null));
                Row((new DateTime(2024, 5, 6, 14, 2, 0), TypedSpreadStreamExportRenderer.ExportDateFormat), ("Room, east", null), (double.NaN, null), ("2.50", null));
                Row(("", null), ("", null), ("Average: 300\r\nMinimum: 300", null), ("", null));
                renderer.FinishExport();

                Assert.Equal(
                    "Timestamp,Location,0.5 μm,RH\r\n" +
                    "5/6/2024 8:01 AM,7,300,45.3%\r\n" +
                    "5/6/2024 2:02 PM,\"Room, east\",,2.50\r\n" +
                    ",,\"Average: 300\r\nMinimum: 300\",\r\n",
                    new UTF8Encoding(true).GetString(output.ToArray()).TrimStart('\uFEFF'));
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }
    }
}
