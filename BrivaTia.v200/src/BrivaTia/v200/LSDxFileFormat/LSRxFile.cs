/*
 * Reads a file of two checksummed text lines, from an XZ-compressed stream or a given reader: a
 * JSON header, checked against the highest supported version, then a JSON report whose channelData
 * array becomes the sample list. Each line goes through ReadLine, which strips and verifies an
 * eight-character trailing checksum before the JSON is parsed. The reader is consumed in order, so
 * the header must be read before the report, and ParseFile reads it itself when no header is
 * cached. Failures are swallowed, giving a null header or a false result.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using BrivaTia.v200.Concretes;
using BrivaTia.v200.Concretes.DataDownload;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using XZ.NET;

namespace BrivaTia.v200.LSDxFileFormat
{
    public class LSRxFile : IDataFile
    {
        private readonly StreamReader fileStream;

        /// <summary>
        /// ParseHeader rejects header versions above 2.00.
        /// </summary>
        public static readonly decimal LSRxFileVersionSupported = 2.00m;

        public LSRxFile(Stream compressedFileStream)
        {
            fileStream = new StreamReader(new XZInputStream(compressedFileStream));
        }

        public LSRxFile(StreamReader fileStream)
        {
            this.fileStream = fileStream;
        }

        public IDataFileHeader FileHeader { get; private set; }

        public List<SimplifiedSample> Samples { get; private set; }

        public List<AuditTrail> AuditTrails
        {
            get { return null; }
        }

        public JObject Report { get; private set; }

        public IDataFileHeader ParseHeader()
        {
            try
            {
                // The first line holds the header; a missing line, one under eight characters, a
                // bad checksum or a too-new version all throw and land in the catch below.
                var hdr = JsonConvert.DeserializeObject<LSDFileHeader>(ReadLine(fileStream.ReadLine()));

                if (hdr.Version > LSRxFileVersionSupported)
                {
                    throw new NotImplementedException($"This application only supports LSRx file versions up to version {LSRxFileVersionSupported}");
                }

                FileHeader = hdr;
            }
            catch 
            {
                FileHeader = null;
            }

            return FileHeader;
        }

        public async Task<bool> ParseFile(IProgress<ProgressReport> reportBack = null)
        {
            return await Task.Run(() =>
            {
                try
                {
                    // Reuses a header already parsed; otherwise reads it here so the reader sits
                    // at the second line.
                    if (FileHeader == null && ParseHeader() == null) return false;
                    var contents = ReadLine(fileStream.ReadLine());
                    Report = JObject.Parse(contents);
                    var channelData = (JArray)Report["channelData"];

                    // A report without channelData gives an empty list, while a channelData that
                    // is not an array fails the cast and returns false.
                    Samples = channelData != null ? channelData.Select(c => c.ToObject<SimplifiedSample>()).ToList() : new List<SimplifiedSample>();

                    // Sent once after parsing; GoodRecords and FailedRecords stay at zero.
                    reportBack?.Report(new ProgressReport
                    {
                        ModelName = FileHeader?.Calibration?.InstrumentParam?.Model,
                        SerialNumber = FileHeader?.Calibration?.InstrumentParam?.SerialNumber.ToString(CultureInfo
                            .InvariantCulture),
                        ExpectedRecords = (FileHeader?.TotalRecords + FileHeader?.TotalAuditTrails) ?? 0,
                        FirmwareVersion = FileHeader?.Firmware
                    });

                    return true;
                }
                catch
                {
                    return false;
                }
            });
        }

        private static string ToHex(byte[] bytes)
        {
            return BitConverter.ToString(bytes).Replace("-", string.Empty);
        }

        private static byte[] FromHex(string hex)
        {
            var bytes = new byte[hex.Length / 2];
            for (var i = 0; i < bytes.Length; i++)
            {
                bytes[i] = Convert.ToByte(hex.Substring(i * 2, 2), 16);
            }
            return bytes;
        }

        public static string CalculateCheckSum(string data)
        {
            // Adds the low byte of each char into an int, then reverses its four bytes so that on
            // little-endian hosts they read most significant first, as eight lowercase hex digits;
            // for "AB", 65+66=131 gives "00000083".
            return ToHex(BitConverter.GetBytes(data.Cast<char>().Aggregate(0, (current, b) => current + (byte)b)).Reverse().ToArray()).ToLower();
        }

        public static bool VerifyCheckSum(string data, string checksum)
        {
            // Ignoring case lets uppercase checksums in the file match too.
            return string.Equals(CalculateCheckSum(data), checksum, StringComparison.OrdinalIgnoreCase);
        }

        internal static string ReadLine(string line)
        {
            //Split out the check sum
            var checkSum = line.Substring(line.Length - 8);
            // The checksum is the last eight characters, so the returned line excludes them.
            line = line.Substring(0, line.Length - 8);
            if (!VerifyCheckSum(line, checkSum)) throw new Exception("Invalid Checksum");
            return line;
        }

    }

    public class ProgressReport
    {
        public int ExpectedRecords { get; set; }

        public int FailedRecords { get; set; }

        public string FirmwareVersion { get; set; }

        public int GoodRecords { get; set; }

        public string ModelName { get; set; }

        public string SerialNumber { get; set; }
    }
}
