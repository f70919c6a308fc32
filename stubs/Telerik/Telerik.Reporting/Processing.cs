// Stand-in for Telerik Reporting, namespaces Telerik.Reporting.Processing and .Expressions: the processor
// QuaveTix calls to render a report, the processed items its ItemDataBound handlers receive, and the
// user aggregate interface. Laying out a report is not rebuilt: rendering to PDF gives a valid PDF of
// one page that names the report (written with PDFsharp), so the code after the call runs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using PdfSharp.Pdf;
using Telerik.Reporting.Drawing;

namespace Telerik.Reporting.Processing
{
    /// <summary>Renders reports.</summary>
    public class ReportProcessor
    {
        /// <summary>
        /// Renders the report as PDF: laying it out is not rebuilt, so the document is one page that
        /// names the report (its DocumentName, else its Name), in the standard Helvetica font, which
        /// needs no font files. Formats other than PDF are not offered.
        /// </summary>
        public RenderingResult RenderReport(string format, ReportSource reportSource, Hashtable deviceInfo)
        {
            if (!string.Equals(format, "PDF", StringComparison.OrdinalIgnoreCase))
            {
                throw new NotSupportedException("Report rendering (" + format + ") is not rebuilt by the Telerik stand-in.");
            }
            var report = (reportSource as InstanceReportSource)?.ReportDocument;
            var name = (report as Report)?.DocumentName ?? (report as Report)?.Name ?? report?.GetType().Name ?? string.Empty;

            var document = new PdfDocument();
            document.Info.Title = name;
            var page = document.AddPage();
            var font = new PdfDictionary(document);
            font.Elements["/Type"] = new PdfName("/Font");
            font.Elements["/Subtype"] = new PdfName("/Type1");
            font.Elements["/BaseFont"] = new PdfName("/Helvetica");
            font.Elements["/Encoding"] = new PdfName("/WinAnsiEncoding");
            document.Internals.AddObject(font);
            var fonts = new PdfDictionary(document);
            fonts.Elements["/F1"] = font.Reference;
            page.Resources.Elements["/Font"] = fonts;
            var text = name.Replace("\\", "\\\\").Replace("(", "\\(").Replace(")", "\\)");
            var top = page.Height.Point - 72;
            page.Contents.AppendContent().CreateStream(Encoding.GetEncoding(1252).GetBytes(
                FormattableString.Invariant($"BT /F1 14 Tf 72 {top} Td ({text}) Tj ET")));

            using (var stream = new MemoryStream())
            {
                document.Save(stream, false);
                return new RenderingResult { DocumentBytes = stream.ToArray() };
            }
        }
    }

    /// <summary>The rendered document.</summary>
    public class RenderingResult
    {
        public byte[] DocumentBytes { get; internal set; }
    }

    /// <summary>A processed item: the report item with its data row, as handed to ItemDataBound.</summary>
    public abstract class ProcessingElement
    {
        public Style Style { get; } = new Style();

        public Unit Width { get; set; }

        /// <summary>The data row the item is bound to, by field name.</summary>
        public IDictionary<string, object> DataObject { get; } = new Dictionary<string, object>();
    }

    public class TextBox : ProcessingElement
    {
        public object Value { get; set; }

        /// <summary>The text shown: the value as text.</summary>
        public string Text => Convert.ToString(Value) ?? string.Empty;
    }

    public class PictureBox : ProcessingElement
    {
        public System.Drawing.Image Image { get; set; }
    }
}

namespace Telerik.Reporting.Expressions
{
    /// <summary>A user aggregate: started, fed each row's values, merged, and read.</summary>
    public interface IAggregateFunction
    {
        void Init();

        void Accumulate(object[] values);

        void Merge(IAggregateFunction aggregateFunction);

        object GetValue();
    }

    /// <summary>Names a user aggregate for report expressions.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class AggregateFunctionAttribute : Attribute
    {
        public string Name { get; set; }
    }
}
