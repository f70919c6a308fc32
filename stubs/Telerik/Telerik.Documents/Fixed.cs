// Stand-in for Telerik Documents, fixed (PDF) documents: the members QuaveTix calls (Helpers/ExportHelper,
// the PDF viewers). The page model keeps what it is given; writing a PDF file is not rebuilt here.
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using Telerik.Windows.Documents.Fixed.Model;

namespace Telerik.Windows.Documents.Fixed
{
    /// <summary>
    /// A PDF document read from a stream, for RadPdfViewer.DocumentSource. It keeps the bytes; the
    /// viewer does not draw them (rendering is not rebuilt).
    /// </summary>
    public class PdfDocumentSource
    {
        public PdfDocumentSource(Stream stream)
        {
            var copy = new MemoryStream();
            stream.CopyTo(copy);
            Data = copy.ToArray();
        }

        /// <summary>The document's bytes as read.</summary>
        internal byte[] Data { get; }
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
        /// Not rebuilt: writing PDF is the part of the library this stand-in does not replace, so it
        /// throws rather than write an empty or false file.
        /// </summary>
        public void Export(RadFixedDocument document, Stream output)
        {
            throw new NotSupportedException("PDF export is not rebuilt by the Telerik stand-in.");
        }
    }
}
