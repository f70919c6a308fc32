// Stand-in for Telerik Documents, spreadsheet streaming: the cell format that the grid export in
// QuaveTix hands to its handlers and its renderer, and the vertical alignment. Plain types only, so
// the renderer's CSV path loads under Mono.
namespace Telerik.Documents.SpreadsheetStreaming
{
    public enum SpreadVerticalAlignment
    {
        Top,
    }

    /// <summary>The format of an exported cell.</summary>
    public class SpreadCellFormat
    {
        public string NumberFormat { get; set; }

        public bool? WrapText { get; set; }

        /// <summary>The font's family name, or null for the default.</summary>
        public string FontFamily { get; set; }

        public double? FontSize { get; set; }

        public SpreadVerticalAlignment? VerticalAlignment { get; set; }
    }
}
