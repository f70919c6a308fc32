// Stand-in for Telerik UI for WPF, namespace Telerik.Windows.Controls.GridView.SpreadsheetStreamingExport:
// the grid-to-spreadsheet export as QuaveTix's data and audit-log tables call it. The export walks the
// visible columns and the items on a worker thread, raises ElementExportingToDocument for each group
// header, header, data and footer cell, and writes each row through the renderer: CSV by the renderer
// itself, xlsx through ClosedXML. Cell colours, merged group headers and grouped rows are not written.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Media;
using ClosedXML.Excel;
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
        DataCell,

        /// <summary>The data cell under the name the audit log uses (one element, two names).</summary>
        CellContent = DataCell,
        FooterCell,
    }

    public enum DataType
    {
        Number,
        DateTime,
        Boolean,
        Text,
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

    /// <summary>
    /// Writes rows and cells into the spreadsheet; RowIndex counts the rows created. A cell is
    /// created, given its value and format, and written when it is finished. CSV cells are text in
    /// the current culture (a date in the cell's number format, other number formats are not
    /// applied); xlsx cells keep their type and format.
    /// </summary>
    public class SpreadStreamExportRenderer
    {
        private SpreadStreamExportFormat exportFormat;
        private Stream stream;
        private TextWriter csvWriter;
        private List<string> csvRow;
        private XLWorkbook workbook;
        private IXLWorksheet worksheet;
        private int columnIndex;
        private DataType cellDataType;
        private object cellValue;
        private SpreadCellFormat cellFormat;

        public int RowIndex { get; private set; } = -1;

        /// <summary>Starts a workbook of the given format written into the stream (left open).</summary>
        public virtual void RegisterWorkbook(Stream stream, SpreadStreamExportFormat exportFormat)
        {
            this.exportFormat = exportFormat;
            if (exportFormat == SpreadStreamExportFormat.Csv)
            {
                csvWriter = new StreamWriter(stream, new UTF8Encoding(true)) { NewLine = "\r\n" };
            }
            else
            {
                workbook = new XLWorkbook();
                worksheet = workbook.Worksheets.Add("Sheet1");
                csvWriter = null;
            }
            this.stream = stream;
            RowIndex = -1;
        }

        /// <summary>Sets a column's width in pixels (xlsx only).</summary>
        public virtual void SetColumnWidth(int column, double width)
        {
            if (worksheet != null)
            {
                worksheet.Column(column + 1).Width = width / 7;
            }
        }

        /// <summary>Starts the next row.</summary>
        public virtual void CreateRow()
        {
            RowIndex++;
            columnIndex = -1;
            csvRow = new List<string>();
        }

        /// <summary>Starts the next cell of the row, empty and unformatted.</summary>
        public virtual void CreateCell()
        {
            columnIndex++;
            cellDataType = DataType.Text;
            cellValue = null;
            cellFormat = null;
        }

        public virtual void SetCellValue(DataType dataType, object value)
        {
            cellDataType = dataType;
            cellValue = value;
        }

        public virtual void SetCellFormat(SpreadCellFormat format)
        {
            cellFormat = format;
        }

        /// <summary>Writes the cell.</summary>
        public virtual void FinishCell()
        {
            if (exportFormat == SpreadStreamExportFormat.Csv)
            {
                var text = cellValue is DateTime date
                    ? date.ToString(cellFormat?.NumberFormat?.Replace("AM/PM", "tt") ?? "G", CultureInfo.CurrentCulture)
                    : Convert.ToString(cellValue, CultureInfo.CurrentCulture) ?? string.Empty;
                csvRow.Add(text.IndexOfAny(new[] { ',', '"', '\r', '\n' }) < 0 ? text : "\"" + text.Replace("\"", "\"\"") + "\"");
                return;
            }

            var cell = worksheet.Cell(RowIndex + 1, columnIndex + 1);
            switch (cellValue)
            {
                case null:
                    break;
                case DateTime date:
                    cell.Value = date;
                    break;
                case bool flag:
                    cell.Value = flag;
                    break;
                case IConvertible number when cellDataType == DataType.Number:
                    cell.Value = number.ToDouble(CultureInfo.InvariantCulture);
                    break;
                default:
                    cell.Value = Convert.ToString(cellValue, CultureInfo.CurrentCulture);
                    break;
            }
            if (cellFormat == null)
            {
                return;
            }
            if (cellFormat.NumberFormat != null)
            {
                cell.Style.NumberFormat.Format = cellFormat.NumberFormat;
            }
            if (cellFormat.WrapText == true)
            {
                cell.Style.Alignment.WrapText = true;
            }
            if (cellFormat.FontFamily != null)
            {
                cell.Style.Font.FontName = cellFormat.FontFamily;
            }
            if (cellFormat.FontSize.HasValue)
            {
                cell.Style.Font.FontSize = cellFormat.FontSize.Value;
            }
            if (cellFormat.VerticalAlignment == SpreadVerticalAlignment.Top)
            {
                cell.Style.Alignment.Vertical = XLAlignmentVerticalValues.Top;
            }
        }

        /// <summary>Ends the row (a CSV line).</summary>
        public virtual void FinishRow()
        {
            csvWriter?.WriteLine(string.Join(",", csvRow));
        }

        /// <summary>Sets the current row's height in pixels (xlsx only).</summary>
        public void SetRowHeight(double height, bool isCustom)
        {
            if (worksheet != null)
            {
                worksheet.Row(RowIndex + 1).Height = height * 0.75;
            }
        }

        /// <summary>Writes what is left into the stream, which stays open.</summary>
        public virtual void FinishExport()
        {
            csvWriter?.Flush();
            if (workbook != null)
            {
                workbook.SaveAs(stream);
                workbook.Dispose();
                workbook = null;
                worksheet = null;
            }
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
        /// Reads the visible columns (in display order) and the items on the calling thread, then
        /// writes the file on a worker thread, where ElementExportingToDocument is raised. Progress
        /// and completion are raised on the calling thread's context; completion comes after the file
        /// is closed and carries the error, if any.
        /// </summary>
        public void RunExportAsync(string fileName, SpreadStreamExportRenderer exportRenderer, GridViewSpreadStreamExportOptions options)
        {
            var columns = grid.Columns.Where(column => column.IsVisible).OrderBy(column => column.DisplayIndex).Select(column => new ExportColumn
            {
                Column = column,
                Header = column.Header,
                Footer = column.Footer,
                Group = grid.ColumnGroups.FirstOrDefault(group => !string.IsNullOrEmpty(column.ColumnGroupName) && group.Name == column.ColumnGroupName),
                MemberPath = (column as GridViewBoundColumnBase)?.GetDataMemberName(),
            }).ToList();
            var groupHeaders = columns.Select(column => column.Group?.Header).ToList();
            var items = (options.Items ?? grid.Items).Cast<object>().ToList();
            var operation = AsyncOperationManager.CreateOperation(null);

            Task.Run(() =>
            {
                using (var stream = File.Create(fileName))
                {
                    exportRenderer.RegisterWorkbook(stream, exportFormat);
                    for (var i = 0; i < columns.Count && options.ColumnWidth.HasValue; i++)
                    {
                        exportRenderer.SetColumnWidth(i, options.ColumnWidth.Value);
                    }
                    if (options.ShowColumnGroups && columns.Any(column => column.Group != null))
                    {
                        // A group's header goes into the first cell of its run of columns.
                        WriteRow(exportRenderer, columns, (column, i) => column.Group != null && (i == 0 || columns[i - 1].Group != column.Group)
                            ? (SpreadStreamExportElement.ColumnGroupHeaderCell, groupHeaders[i]) : ((SpreadStreamExportElement, object)?)null);
                    }
                    if (options.ShowColumnHeaders)
                    {
                        WriteRow(exportRenderer, columns, (column, i) => (SpreadStreamExportElement.HeaderCell, column.Header));
                    }
                    var percentage = 0;
                    for (var row = 0; row < items.Count; row++)
                    {
                        var item = items[row];
                        WriteRow(exportRenderer, columns, (column, i) => (SpreadStreamExportElement.DataCell, GetValue(item, column.MemberPath)));
                        if ((row + 1) * 100 / items.Count != percentage)
                        {
                            percentage = (row + 1) * 100 / items.Count;
                            var progress = new ProgressChangedEventArgs(percentage, null);
                            operation.Post(_ => AsyncExportProgressChanged?.Invoke(this, progress), null);
                        }
                    }
                    if (options.ShowColumnFooters && columns.Any(column => column.Footer != null))
                    {
                        WriteRow(exportRenderer, columns, (column, i) => (SpreadStreamExportElement.FooterCell, column.Footer));
                    }
                    exportRenderer.FinishExport();
                }
            }).ContinueWith(export =>
            {
                var completed = new AsyncCompletedEventArgs(export.Exception?.InnerException, false, null);
                operation.PostOperationCompleted(_ => AsyncExportCompleted?.Invoke(this, completed), null);
            });
        }

        /// <summary>Writes a row; a column whose cell gives null is written empty, with no event.</summary>
        private void WriteRow(SpreadStreamExportRenderer renderer, List<ExportColumn> columns, Func<ExportColumn, int, (SpreadStreamExportElement Element, object Value)?> cellOf)
        {
            renderer.CreateRow();
            for (var i = 0; i < columns.Count; i++)
            {
                renderer.CreateCell();
                var cell = cellOf(columns[i], i);
                if (cell.HasValue)
                {
                    var args = new GridViewSpreadStreamElementExportingEventArgs(cell.Value.Element, columns[i].Column, cell.Value.Value);
                    ElementExportingToDocument?.Invoke(this, args);
                    if (args.Value != null)
                    {
                        renderer.SetCellValue(DataTypeOf(args.Value), args.Value);
                    }
                    var format = args.Style.CellFormat;
                    format.FontFamily = args.Style.FontFamily?.Source;
                    format.FontSize = args.Style.FontSize;
                    format.VerticalAlignment = args.Style.VerticalAlignment;
                    renderer.SetCellFormat(format);
                }
                renderer.FinishCell();
            }
            renderer.FinishRow();
        }

        private static DataType DataTypeOf(object value)
        {
            switch (value)
            {
                case DateTime _:
                    return DataType.DateTime;
                case bool _:
                    return DataType.Boolean;
                case string _:
                    return DataType.Text;
                case IConvertible convertible when convertible.GetTypeCode() >= TypeCode.SByte && convertible.GetTypeCode() <= TypeCode.Decimal:
                    return DataType.Number;
                default:
                    return DataType.Text;
            }
        }

        /// <summary>The item's value at the member path (a DataRowView's column or a property chain); DBNull reads as null.</summary>
        private static object GetValue(object item, string memberPath)
        {
            var value = Telerik.Windows.Data.OperatorValueFilterDescriptorBase.GetMemberValue(item, memberPath);
            return value is DBNull ? null : value;
        }

        /// <summary>What the export reads of a column on the grid's thread.</summary>
        private class ExportColumn
        {
            public GridViewColumn Column { get; set; }

            public object Header { get; set; }

            public object Footer { get; set; }

            public GridViewColumnGroup Group { get; set; }

            public string MemberPath { get; set; }
        }
    }
}
