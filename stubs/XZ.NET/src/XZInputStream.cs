// Stand-in for XZ.NET's XZInputStream (the library is not served by NuGet): a read-only stream
// that decompresses an .xz stream, handing the work on to SharpCompress's XZStream.
using System;
using System.IO;
using SharpCompress.Compressors.Xz;

namespace XZ.NET
{
    public class XZInputStream : Stream
    {
        private readonly Stream compressed;
        private readonly XZStream decoder;

        public XZInputStream(Stream compressed)
        {
            this.compressed = compressed ?? throw new ArgumentNullException(nameof(compressed));
            decoder = new XZStream(compressed);
        }

        public override bool CanRead => true;

        public override bool CanSeek => false;

        public override bool CanWrite => false;

        public override long Length => throw new NotSupportedException();

        public override long Position
        {
            get => throw new NotSupportedException();
            set => throw new NotSupportedException();
        }

        public override int Read(byte[] buffer, int offset, int count)
        {
            return decoder.Read(buffer, offset, count);
        }

        public override void Flush()
        {
        }

        public override long Seek(long offset, SeekOrigin origin) => throw new NotSupportedException();

        public override void SetLength(long value) => throw new NotSupportedException();

        public override void Write(byte[] buffer, int offset, int count) => throw new NotSupportedException();

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                decoder.Dispose();
                compressed.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
