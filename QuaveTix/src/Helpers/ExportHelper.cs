/*
 * Renders a WPF element to PNG, either straight into a caller's stream or wrapped as a single-page
 * PDF. ExportToPdf reuses ExportPNGToImage: it rasterises the element into a memory stream, draws
 * that image onto a Telerik fixed page sized to the element plus a 20-pixel border on each side,
 * then writes the document with the PDF format provider. The filter constants use the save-dialog
 * format, with the description and the pattern separated by a bar.
 */
using System.IO;
using System.Windows;
using System.Windows.Media.Imaging;
using Telerik.Windows.Documents.Fixed.FormatProviders.Pdf;
using Telerik.Windows.Documents.Fixed.Model;
using Telerik.Windows.Documents.Fixed.Model.Data;
using Telerik.Windows.Media.Imaging;

namespace QuaveTix.Helpers
{
    public static class ExportHelper
    {
        public const string SaveFileDialogFilterExcel = "Excel files|*.xlsx";
        public const string SaveFileDialogFilterCsv = "Csv files|*.csv";
        public const string SaveFileDialogFilterPng = "Png files|*.png";
        public const string SaveFileDialogFilterPdf = "Pdf files|*.pdf";

        public static void ExportPNGToImage(FrameworkElement element, Stream stream)
        {
            element.ExportToImage(stream, new PngBitmapEncoder());
        }

        // https://docs.telerik.com/devtools/wpf/controls/radchart/chart-features/export-to-different-formats
        public static void ExportToPdf(FrameworkElement element, Stream stream)
        {
            RadFixedDocument document = new RadFixedDocument();

            // 40 = 20px margin on top and bottom
            RadFixedPage page = new RadFixedPage
            { Size = new Size(element.ActualWidth + 40, element.ActualHeight + 40) };
            Telerik.Windows.Documents.Fixed.Model.Editing.FixedContentEditor editor = new Telerik.Windows.Documents.Fixed.Model.Editing.FixedContentEditor(page, MatrixPosition.Default);

            // SavePosition restores the editor's position when it is disposed, so the 20,20 offset
            // applies only to this drawing.
            using (editor.SavePosition())
            {
                editor.Position.Translate(20, 20);
                using (MemoryStream ms = new MemoryStream())
                {

                    ExportPNGToImage(element, ms);
                    editor.DrawImage(ms, element.RenderSize);
                }
            }

            document.Pages.Add(page);

            PdfFormatProvider provider = new PdfFormatProvider();
            provider.Export(document, stream);
        }
    }
}
