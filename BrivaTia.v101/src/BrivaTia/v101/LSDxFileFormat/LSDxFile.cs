/*
 * Parses a line-based file read through a StreamReader in which each line is JSON text followed by
 * an 8-digit hex checksum. ParseFile runs on a background task and passes every line through
 * ReadLine, which checks the checksum and strips it. The first line becomes the header and every
 * later line becomes a sample. A ProgressReport is updated and sent to the optional IProgress
 * receiver as lines are processed.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using BrivaTia.v101.Concretes;
using BrivaTia.v101.Concretes.DataDownload;
using Newtonsoft.Json;

namespace BrivaTia.v101.LSDxFileFormat
{
    public class LSDxFile
    {
        private readonly StreamReader _fileStream;

        public LSDxFile(StreamReader fileStream)
        {
            _fileStream = fileStream;
        }

        public LSDFileHeader FileHeader { get; private set; }

        public List<SimplifiedSample> Samples { get; set; }

        public async Task<bool> ParseFile(IProgress<ProgressReport> reportBack = null)
        {
            return await Task.Run(() =>
            {
                try
                {
                    Samples = new List<SimplifiedSample>();

                    var fistLineRead = true;
                    var report = new ProgressReport {FailedRecords = 0, GoodRecords = 0};

                    while (!_fileStream.EndOfStream)
                    {
                        // A bad checksum, or a line shorter than 8 characters, throws here outside
                        // the per-record try. That ends the whole parse with false instead of
                        // counting one failed record, and Samples keeps only the records parsed so
                        // far.
                        var full = ReadLine(_fileStream.ReadLine());

                        if (!fistLineRead)
                        {
                            try
                            {
                                var sample = JsonConvert.DeserializeObject<SimplifiedSample>(full);
                                Samples.Add(sample);

                                report.GoodRecords++;
                            }
                            catch
                            {
                                report.FailedRecords++;
                            }

                            // The same ProgressReport instance is sent after every record, so a
                            // receiver that keeps a reference sees the counts change as parsing
                            // goes on.
                            reportBack?.Report(report);
                        }
                        else
                        {
                            //Header is always the first line
                            FileHeader = JsonConvert.DeserializeObject<LSDFileHeader>(full);

                            // If the header lacks Calibration or InstrumentParam, this dereference
                            // throws, and the outer catch makes ParseFile return false.
                            report.ModelName = FileHeader.Calibration.InstrumentParam.Model;
                            report.SerialNumber =
                                FileHeader.Calibration.InstrumentParam.SerialNumber.ToString(System.Globalization
                                    .CultureInfo.InvariantCulture);
                            report.ExpectedRecords = FileHeader.TotalRecords;
                            report.FirmwareVersion = FileHeader.Firmware;


                            reportBack?.Report(report);
                            fistLineRead = false;
                        }
                    }

                    // This is true once a header line was read, even if every sample failed; an
                    // empty stream gives false.
                    return !fistLineRead;
                }
                catch
                {
                    return false;
                }
            });
        }

        /// <summary>
        /// Converts the hex representation to raw bytes
        /// </summary>
        private static byte[] FromHex(string hex)
        {
            // An odd-length string silently drops its last character. For example, "000000F8"
            // becomes the bytes 0x00, 0x00, 0x00, 0xF8.
            var bytes = new byte[hex.Length / 2];
            for (var i = 0; i < bytes.Length; i++)
            {
                bytes[i] = Convert.ToByte(hex.Substring(i * 2, 2), 16);
            }

            return bytes;
        }

        private bool CheckSum(string bytes, byte[] s)
        {
            // Adds the low byte of each character of the JSON text into an int. For example, "{}"
            // gives 123 + 125 = 248.
            var sum = bytes.Cast<char>().Aggregate(0, (current, b) => current + (byte) b);
            // The bytes are reversed before conversion, so on a little-endian machine the hex is
            // read as big-endian. For example, "000000F8" gives 248, which matches the "{}" sum.
            var claim = BitConverter.ToInt32(s.Reverse().ToArray(), 0);

            return sum == claim;
        }

        private string ReadLine(string line)
        {
            var checkSumString = line.Substring(line.Length - 8);
            line = line.Substring(0, line.Length - 8);

            if (!CheckSum(line, FromHex(checkSumString)))
                throw new Exception("Invalid Checksum");

            return line;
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
}
