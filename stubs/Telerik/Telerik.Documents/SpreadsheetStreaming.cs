// Stand-in for Telerik Documents, spreadsheet streaming: the two types the grid export in QuaveTix
// names (the cell format carrier and the vertical alignment).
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
    }
}
