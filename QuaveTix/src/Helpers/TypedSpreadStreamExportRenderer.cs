using Telerik.Windows.Controls.GridView.SpreadsheetStreamingExport;
using System;
using System.Globalization;

namespace QuaveTix.Helpers
{
    public class TypedSpreadStreamExportRenderer : SpreadStreamExportRenderer
    {
        /// <summary>
        /// Gets the export date format.
        /// </summary>
        /// <value>The export date format.</value>
        public static string ExportDateFormat
        {
            get
            {
                // .NET writes "tt" for AM/PM, but spreadsheet formats expect "AM/PM", so "h:mm tt"
                // becomes "h:mm AM/PM".
                return CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern + " " + CultureInfo.CurrentCulture.DateTimeFormat.ShortTimePattern.Replace("tt", "AM/PM");
            }
        }

    
        /// <summary>
        /// Called when a new row is created.
        /// Sets the provided row height.
        /// </summary>
        public override void CreateRow()
        {
            base.CreateRow();

            if (RowIndex == 0)
            {
                // need it to resize automatically for the header 
                SetRowHeight(200, true);
            }
        }


        /// <summary>
        /// Sets the cell value.
        /// </summary>
        /// <param name="dataType">Type of the data.</param>
        /// <param name="value">The value.</param>
        public override void SetCellValue(DataType dataType, object value)
        {
            // convert to number if we can, else default to the compound type.
            switch (value)
            {
                // NaN is not written
                case double d when double.IsNaN(d):
                    // This case must stay above the plain double case, or NaN would be written as
                    // a number.
                    break;
                
                // numbers
                case double number:
                case int i:
                case long l:
                case decimal dec:
                    base.SetCellValue(DataType.Number, value);
                    break;
                
                // if it is a string, but parseable as int here, then make it an integer
                case string str when int.TryParse(str, out int intValue):
                    // Int is tried before decimal, so "12" is written as an integer. Both parses
                    // use the current culture.
                    base.SetCellValue(DataType.Number, intValue);
                    break;
                
                // if it could be converted to a decimal value, then set it as a number
                case string str when decimal.TryParse(str, out decimal decValue):
                    base.SetCellValue(DataType.Number, decValue);
                    break;
                
                // if a date, set it to be so, not a time
                case DateTime dateTime:
                    base.SetCellValue(DataType.DateTime, value);
                    break;
                
                // default
                default:
                    // Float, short and strings that do not parse keep the caller's data type.
                    base.SetCellValue(dataType, value);
                    break;
            }
        }
    }
}
