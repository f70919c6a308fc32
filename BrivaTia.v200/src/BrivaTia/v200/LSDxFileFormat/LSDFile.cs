using System.IO;

namespace BrivaTia.v200.LSDxFileFormat
{
    /// <summary>
    /// The legacy .lsd data file: the LSDx line format (header, samples, audit trails, each line
    /// checksummed) without the xz compression, read from the file stream itself.
    /// </summary>
    public class LSDFile : LSDxFile
    {
        public LSDFile(Stream fileStream)
            : base(new StreamReader(fileStream))
        {
        }
    }
}
