// Stand-in for Telerik UI for WPF, namespace Telerik.Windows.Controls.GridView.SpreadsheetStreamingExport:
// the grid-to-spreadsheet export as QuaveTix's data and audit-log tables call it. Writing xlsx/csv is
// not rebuilt: RunExportAsync and the renderer's cell writing throw NotSupportedException.
using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Media;
using Telerik.Documents.SpreadsheetStreaming;

namespace Telerik.Windows.Controls.GridView.SpreadsheetStreamingExport
{
    public enum SpreadStreamExportFormat
    {
        Xlsx,
        Csv,
    }

    public enum SpreadStreamExportElement
    {
        ColumnGroupHeaderCell,
        HeaderCell,
        GroupHeaderContent,
        CellContent,
        DataCell,
        FooterCell,
    }

    public enum DataType
    {
        Number,
        DateTime,
    }

    public class GridViewSpreadStreamExportOptions
    {
        public bool ShowColumnGroups { get; set; }

        public bool ShowColumnHeaders { get; set; }

        public bool ShowColumnFooters { get; set; }

        public bool ExportDefaultStyles { get; set; }

        public double? ColumnWidth { get; set; }

        /// <summary>The items to export (else the grid's items).</summary>
        public IEnumerable Items { get; set; }
    }

    /// <summary>The style of an exported cell.</summary>
    public class SpreadStreamCellStyle
    {
        public Color? Background { get; set; }

        public Color? Foreground { get; set; }

        public FontFamily FontFamily { get; set; }

        public double? FontSize { get; set; }

        public SpreadVerticalAlignment? VerticalAlignment { get; set; }

        public SpreadCellFormat CellFormat { get; } = new SpreadCellFormat();
    }

    /// <summary>An element about to be written: which kind, its column, value and style.</summary>
    public class GridViewSpreadStreamElementExportingEventArgs : EventArgs
    {
        public GridViewSpreadStreamElementExportingEventArgs(SpreadStreamExportElement element, IExportableColumn column, object value)
        {
            Element = element;
            Column = column;
            Value = value;
        }

        public SpreadStreamExportElement Element { get; }

        public IExportableColumn Column { get; }

        public object Value { get; set; }

        public SpreadStreamCellStyle Style { get; } = new SpreadStreamCellStyle();
    }

    /// <summary>Writes rows and cells into the spreadsheet; RowIndex counts the rows created.</summary>
    public class SpreadStreamExportRenderer
    {
        public int RowIndex { get; private set; } = -1;

        /// <summary>Starts the next row.</summary>
        public virtual void CreateRow()
        {
            RowIndex++;
        }

        /// <summary>Not rebuilt: writing a cell into a spreadsheet file.</summary>
        public virtual void SetCellValue(DataType dataType, object value)
        {
            throw new NotSupportedException("Spreadsheet writing is not rebuilt by the Telerik stand-in.");
        }

        /// <summary>Not rebuilt: sizing a row of a spreadsheet file.</summary>
        public void SetRowHeight(double height, bool isCustom)
        {
            throw new NotSupportedException("Spreadsheet writing is not rebuilt by the Telerik stand-in.");
        }
    }

    /// <summary>Exports a grid's columns and items as xlsx or csv.</summary>
    public class GridViewSpreadStreamExport
    {
        private readonly RadGridView grid;
        private readonly SpreadStreamExportFormat exportFormat;

        public GridViewSpreadStreamExport(RadGridView grid, SpreadStreamExportFormat exportFormat)
        {
            this.grid = grid;
            this.exportFormat = exportFormat;
        }

        public event EventHandler<GridViewSpreadStreamElementExportingEventArgs> ElementExportingToDocument;

        public event EventHandler<ProgressChangedEventArgs> AsyncExportProgressChanged;

        public event EventHandler<AsyncCompletedEventArgs> AsyncExportCompleted;

        /// <summary>
        /// Not rebuilt: writing the spreadsheet file is the part of the library this stand-in does not
        /// replace, so it throws rather than leave a missing or empty file behind.
        /// </summary>
        public void RunExportAsync(string fileName, SpreadStreamExportRenderer exportRenderer, GridViewSpreadStreamExportOptions options)
        {
            throw new NotSupportedException("Spreadsheet export (" + exportFormat + ") is not rebuilt by the Telerik stand-in.");
        }
    }
}
