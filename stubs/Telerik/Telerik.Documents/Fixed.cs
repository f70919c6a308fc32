// Stand-in for Telerik Documents, fixed (PDF) documents: the members QuaveTix calls (Helpers/ExportHelper,
// the PDF viewers). The page model keeps the images drawn on each page; PdfFormatProvider writes the
// pages with their images as PDF through PDFsharp. Other content (text, paths) is not rebuilt.
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using Telerik.Windows.Documents.Fixed.Model;

namespace Telerik.Windows.Documents.Fixed
{
    /// <summary>
    /// A PDF document from a stream, for RadPdfViewer.DocumentSource. The viewer does not draw it
    /// (rendering is not rebuilt), so nothing reads the stream.
    /// </summary>
    public class PdfDocumentSource
    {
        public PdfDocumentSource(Stream stream)
        {
        }
    }
}

namespace Telerik.Windows.Documents.Fixed.Model
{
    /// <summary>A document of fixed pages.</summary>
    public class RadFixedDocument
    {
        public IList<RadFixedPage> Pages { get; } = new List<RadFixedPage>();
    }

    /// <summary>A page: its size and the images drawn on it.</summary>
    public class RadFixedPage
    {
        public Size Size { get; set; }

        internal IList<Editing.FixedImage> Content { get; } = new List<Editing.FixedImage>();
    }
}

namespace Telerik.Windows.Documents.Fixed.Model.Data
{
    /// <summary>An offset on a page (only translation is used).</summary>
    public class MatrixPosition
    {
        public static MatrixPosition Default => new MatrixPosition();

        internal double OffsetX { get; private set; }

        internal double OffsetY { get; private set; }

        public void Translate(double offsetX, double offsetY)
        {
            OffsetX += offsetX;
            OffsetY += offsetY;
        }

        internal MatrixPosition Clone() => new MatrixPosition { OffsetX = OffsetX, OffsetY = OffsetY };

        internal void CopyFrom(MatrixPosition other)
        {
            OffsetX = other.OffsetX;
            OffsetY = other.OffsetY;
        }
    }
}

namespace Telerik.Windows.Documents.Fixed.Model.Editing
{
    using Telerik.Windows.Documents.Fixed.Model.Data;

    /// <summary>An image placed on a page: its encoded bytes, place and size.</summary>
    internal class FixedImage
    {
        internal byte[] Data { get; set; }

        internal double X { get; set; }

        internal double Y { get; set; }

        internal Size Size { get; set; }
    }

    /// <summary>Draws content onto a page at its current position.</summary>
    public class FixedContentEditor
    {
        private readonly RadFixedPage page;

        public FixedContentEditor(RadFixedPage page, MatrixPosition position)
        {
            this.page = page;
            Position = position;
        }

        public MatrixPosition Position { get; }

        /// <summary>Saves the position; disposing the result restores it.</summary>
        public IDisposable SavePosition()
        {
            return new PositionRestorer(Position, Position.Clone());
        }

        /// <summary>Places the image (the stream's bytes from its start) at the current position.</summary>
        public void DrawImage(Stream stream, Size size)
        {
            stream.Position = 0;
            var copy = new MemoryStream();
            stream.CopyTo(copy);
            page.Content.Add(new FixedImage { Data = copy.ToArray(), X = Position.OffsetX, Y = Position.OffsetY, Size = size });
        }

        private class PositionRestorer : IDisposable
        {
            private readonly MatrixPosition position;
            private readonly MatrixPosition saved;

            public PositionRestorer(MatrixPosition position, MatrixPosition saved)
            {
                this.position = position;
                this.saved = saved;
            }

            public void Dispose() => position.CopyFrom(saved);
        }
    }
}

namespace Telerik.Windows.Documents.Fixed.Model.Annotations
{
    // QuaveTix imports this namespace but uses nothing from it.
    internal static class NamespaceHolder
    {
    }
}

namespace Telerik.Windows.Documents.Fixed.FormatProviders.Pdf
{
    /// <summary>Writes a fixed document as PDF.</summary>
    public class PdfFormatProvider
    {
        /// <summary>
        /// Writes each page at its size with its images at their places; page units are device
        /// independent pixels (1/96 inch), PDF's are points (1/72 inch). The stream stays open.
        /// </summary>
        public void Export(RadFixedDocument document, Stream output)
        {
            const double PointsPerDip = 72.0 / 96.0;
            var pdf = new PdfSharp.Pdf.PdfDocument();
            foreach (var page in document.Pages)
            {
                var pdfPage = pdf.AddPage();
                pdfPage.Width = PdfSharp.Drawing.XUnit.FromPoint(page.Size.Width * PointsPerDip);
                pdfPage.Height = PdfSharp.Drawing.XUnit.FromPoint(page.Size.Height * PointsPerDip);
                using (var graphics = PdfSharp.Drawing.XGraphics.FromPdfPage(pdfPage))
                {
                    foreach (var image in page.Content)
                    {
                        using (var xImage = PdfSharp.Drawing.XImage.FromStream(new MemoryStream(image.Data)))
                        {
                            graphics.DrawImage(xImage, image.X * PointsPerDip, image.Y * PointsPerDip, image.Size.Width * PointsPerDip, image.Size.Height * PointsPerDip);
                        }
                    }
                }
            }
            pdf.Save(output, false);
        }
    }
}
