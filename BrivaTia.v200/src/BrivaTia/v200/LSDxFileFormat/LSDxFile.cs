using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Threading.Tasks;
using BrivaTia.v200.Concretes;
using BrivaTia.v200.Concretes.DataDownload;
using Newtonsoft.Json;

namespace BrivaTia.v200.LSDxFileFormat
{
    /// <summary>
    /// Reads a downloaded data file (already decompressed) in which every line ends with the
    /// 8-character hex checksum of LSRxFile.CalculateCheckSum. The first line is the header; the
    /// next header.TotalRecords lines are samples and the lines after them audit trails.
    /// </summary>
    public class LSDxFile : IDataFile
    {
        private readonly StreamReader fileStream;

        public LSDxFile(StreamReader fileStream)
        {
            this.fileStream = fileStream;
        }

        public IDataFileHeader FileHeader { get; private set; }

        public List<SimplifiedSample> Samples { get; private set; }

        public List<AuditTrail> AuditTrails { get; private set; }

        public IDataFileHeader ParseHeader()
        {
            try
            {
                FileHeader = JsonConvert.DeserializeObject<LSDFileHeader>(LSRxFile.ReadLine(fileStream.ReadLine()));
            }
            catch
            {
                // A bad checksum or bad JSON gives a null header, as in LSRxFile.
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
                    if (FileHeader == null && ParseHeader() == null)
                    {
                        return false;
                    }

                    Samples = new List<SimplifiedSample>();
                    AuditTrails = new List<AuditTrail>();
                    var report = new ProgressReport
                    {
                        ModelName = FileHeader.Calibration?.InstrumentParam?.Model,
                        SerialNumber = FileHeader.Calibration?.InstrumentParam?.SerialNumber.ToString(CultureInfo.InvariantCulture),
                        ExpectedRecords = FileHeader.TotalRecords + FileHeader.TotalAuditTrails,
                        FirmwareVersion = FileHeader.Firmware
                    };
                    reportBack?.Report(report);

                    while (!fileStream.EndOfStream)
                    {
                        var line = fileStream.ReadLine();
                        if (string.IsNullOrWhiteSpace(line))
                        {
                            continue;
                        }

                        // A bad checksum ends the parse with false.
                        var json = LSRxFile.ReadLine(line);
                        try
                        {
                            if (Samples.Count < FileHeader.TotalRecords)
                            {
                                Samples.Add(JsonConvert.DeserializeObject<SimplifiedSample>(json));
                            }
                            else
                            {
                                AuditTrails.Add(JsonConvert.DeserializeObject<AuditTrail>(json));
                            }
                            report.GoodRecords++;
                        }
                        catch (JsonException)
                        {
                            report.FailedRecords++;
                        }

                        reportBack?.Report(report);
                    }

                    return true;
                }
                catch
                {
                    return false;
                }
            });
        }
    }
}
