/*
 * Reads an instrument CSV export from one forward-only StreamReader in a fixed order. First come
 * three metadata lines (model, serial number, flow rate) and a blank line, then the column-name
 * row, then every remaining data line. ParseHeader does this reading once and caches the resulting
 * header. ParseFile then turns each data line into a SimplifiedSample on a worker task and counts
 * good and failed rows in a ProgressReport. ReadColumnNames decides each column's role before any
 * row is parsed: a fixed header field, an analog value, a raw particle count, or a normalized
 * concentration that is converted back to a count.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using BrivaTia.Helper.Conversion;
using BrivaTia.v200.Concretes;
using BrivaTia.v200.LSDxFileFormat;

namespace BrivaTia.v200.CsvFileFormat
{
    public class CsvFile : IDataFile
    {
        public IDataFileHeader FileHeader { get; protected set;}
        public List<SimplifiedSample> Samples { get; protected set; }
        public List<AuditTrail> AuditTrails { get; protected set; }
        /// <summary>
        /// Unlike KeyValuePair, its Value can be set after creation. ReadColumnNames relies on this
        /// to store the column position found for each entry of headerIndexes.
        /// </summary>
        public class MutableKeyValuePair<TK, TV>
        {
            public TK Key { set; get; }
            public TV Value { set; get; }

            public MutableKeyValuePair() { }
            public MutableKeyValuePair(TK key, TV value)
            {
                this.Key = key;
                this.Value = value;
            }
        }

        /// <summary>
        /// Shared by ParseHeader, ReadColumnNames and ReadDataLines. Each one continues from where
        /// the previous one stopped reading, so their call order matters.
        /// </summary>
        private readonly StreamReader fileStream;
        /// <summary>
        /// Each entry holds the short label (for example "TEMP"), the column position and the
        /// parser for that column's text.
        /// </summary>
        private List<Tuple<string, int, Func<string, double?>>> analogChannels;

        /// <summary>
        /// Raw count columns, keyed by the column name, which also becomes the channel label, with
        /// the column position as value.
        /// </summary>
        private List<MutableKeyValuePair<string, int>> particleChannels;

        // 3rd item is unit
        private List<Tuple<string, int, string>> normalizedParticleChannels;

        private string Model;
        private string SerialNumber;
        private double FlowRate;
        private string FlowUnit;
        /// <summary>
        /// Number of non-empty data lines kept by ReadDataLines, including entries stored as null
        /// after a failed read.
        /// </summary>
        private int TotalRecords;
        private List<string> DataLines;
        private string[] ColumnNames;

        /// <summary>
        /// Maps a CSV column title to its short label and a parser. The parser reads the text
        /// before the first space with invariant culture, so "21.5 C" gives 21.5 and empty text
        /// gives null. Non-numeric text throws, and ParseFile counts that row as failed.
        /// </summary>
        private readonly Tuple<string, string, Func<string, double?>>[] analogCsvHeaderNames = new[]
        {
            new Tuple<string, string, Func<string, double?>>("Temperature", "TEMP", (valueString) =>
            {
                if (!string.IsNullOrEmpty(valueString))
                {
                    return double.Parse(valueString.Split(' ')[0], CultureInfo.InvariantCulture);
                }

                return null;
            }),
            new Tuple<string, string, Func<string, double?>>("Relative Humidity", "RH", (valueString) =>
            {
                if (!string.IsNullOrEmpty(valueString))
                {
                    return double.Parse(valueString.Split(' ')[0], CultureInfo.InvariantCulture);
                }

                return null;
            })
        };
        /// <summary>
        /// Column positions of the fixed fields, left null when the column is absent. ParseFile
        /// reads these entries by position (0 is Timestamp, 11 is Service), so their order must not
        /// change.
        /// </summary>
        private readonly MutableKeyValuePair<string, int?>[] headerIndexes = new[]
        {
            new MutableKeyValuePair<string, int?> { Key = "Timestamp" },
            new MutableKeyValuePair<string, int?> { Key = "Location" },
            new MutableKeyValuePair<string, int?> { Key = "Sample (s)" },
            new MutableKeyValuePair<string, int?> { Key = "Group" },
            new MutableKeyValuePair<string, int?> { Key = "Cert/Routine/Preset/Manual" },
            new MutableKeyValuePair<string, int?> { Key = "User" },
            new MutableKeyValuePair<string, int?> { Key = "Tag" },
            new MutableKeyValuePair<string, int?> { Key = "Warning" },
            new MutableKeyValuePair<string, int?> { Key = "Alarm" },
            new MutableKeyValuePair<string, int?> { Key = "Flow" },
            new MutableKeyValuePair<string, int?> { Key = "Laser" },
            new MutableKeyValuePair<string, int?> { Key = "Service" }

        };

        /// <summary>
        /// Nothing is read here; reading starts with the first ParseHeader call.
        /// </summary>
        public CsvFile(StreamReader fileStream)
        {
            this.fileStream = fileStream;
        }
        
        /// <summary>
        /// Returns the cached header when one exists. Any exception during reading is swallowed, so
        /// failure shows only as a null return.
        /// </summary>
        public IDataFileHeader ParseHeader()
        {
            if (this.FileHeader != null) 
                return this.FileHeader;
            
            try
            {
                string instrumentModelLine = fileStream.ReadLine();
                string instrumentSerialNumber = fileStream.ReadLine();
                string flowRateLine = fileStream.ReadLine();
                
                // This is the last Row, should be empty
                string shouldBeEmptyRow = fileStream.ReadLine();
                if (!string.IsNullOrEmpty(shouldBeEmptyRow))
                {
                    throw new InvalidDataException("The Csv file doesn't have a valid meta data header.");
                }

                // Keeps the text between the first and second colon, trimmed of spaces. A line
                // with no colon throws, so no header is produced.
                this.Model = instrumentModelLine.Split(':')[1].Trim(' ');
                this.SerialNumber = instrumentSerialNumber.Split(':')[1].Trim(' ');

                // Example: "Flow Rate: 1.0 CFM" gives FlowRate 1.0 and FlowUnit "CFM". Any other
                // unit makes the header invalid.
                var flowRateRegex = new System.Text.RegularExpressions.Regex(@"^Flow Rate: (\d+|\d+.\d+) (CFM|LPM)$");
                var flowMatch = flowRateRegex.Match(flowRateLine.Trim());
                if (!flowMatch.Success)
                {
                    throw new InvalidDataException("There is a problem with the format of the CSV file.");
                }

                this.FlowRate = double.Parse(flowMatch.Groups[1].ToString(), CultureInfo.InvariantCulture);
                this.FlowUnit = flowMatch.Groups[2].ToString();

                // Parse the Column names
                this.ReadColumnNames();

                // Load all the data into DataLines
                ReadDataLines();

                // Built only after the data lines are read, so TotalRecords is final. The serial
                // number must parse as a long, or no header is set. This format supplies no audit
                // trails or firmware, hence 0 and an empty string.
                this.FileHeader = new CsvFileHeader
                {
                    Version = 0.1m,
                    Calibration = new Calibration
                    {
                        InstrumentParam = new InstrumentParam { Model = this.Model, SerialNumber = long.Parse(this.SerialNumber) },
                        FlowParam = new FlowParam { FlowRate = this.FlowRate, FlowRateUnits = this.FlowUnit }
                    },
                    TotalRecords = this.TotalRecords,
                    TotalAuditTrails = 0,
                    Firmware = ""
                };
            }
            catch (Exception)
            {
                
            }

            return this.FileHeader;
        }

        /// <summary>
        /// Returns true at once if samples were already parsed. It returns false when no data lines
        /// were loaded or when any error occurs outside the per-row handling, for example a null
        /// header after a bad serial number.
        /// </summary>
        public async Task<bool> ParseFile(IProgress<ProgressReport> reportBack = null)
        {
            if (this.Samples != null)
                return await Task.FromResult(true);

            return await Task.Run(() =>
            {
                try
                {
                    this.ParseHeader();

                    if (this.DataLines == null || this.DataLines.Count < 1)
                        return false;
                    
                    // Sent once before any row is parsed, with only the expected record count
                    // filled in.
                    ProgressReport report = new ProgressReport
                    {
                        ModelName = this.FileHeader.Calibration.InstrumentParam.Model,
                        SerialNumber = this.FileHeader.Calibration.InstrumentParam.SerialNumber.ToString(CultureInfo.InvariantCulture),
                        ExpectedRecords = this.TotalRecords,
                        FirmwareVersion = this.FileHeader.Firmware
                    };
                    reportBack?.Report(report);

                    Samples = new List<SimplifiedSample>();
                    AuditTrails = new List<AuditTrail>();

                    foreach (string dataLine in this.DataLines)
                    {
                        string[] columns = dataLine.Split(',');
                        // A row is accepted with as many fields as there are column names, or one
                        // more, so 20 columns allow 20 or 21 fields. Other rows count as failed
                        // without any parsing.
                        if (columns.Length != this.ColumnNames.Length && columns.Length != this.ColumnNames.Length + 1)
                        {
                            report.FailedRecords++;
                            continue;
                        }

                        try
                        {
                            // The labels come from the columns that give the data: the raw count
                            // columns, or the normalized ones when there are no raw columns.
                            var channelLabels = this.particleChannels.Count > 0
                                ? this.particleChannels.Select(pc => pc.Key).ToList()
                                : this.normalizedParticleChannels.Select(npc => npc.Item1).ToList();
                            // The four alarm and warning lists get one false per channel. The
                            // valid flags come out all true, because labels taken from column
                            // names or regex groups are never null.
                            SimplifiedSample sample = new SimplifiedSample
                            {
                                alarmStatus = new SimplifiedAlarmStatus
                                {
                                    alarmHigh = new System.Collections.ObjectModel.ObservableCollection<bool>(channelLabels.Select(label => false)),
                                    alarmLow = new System.Collections.ObjectModel.ObservableCollection<bool>(channelLabels.Select(label => false)),
                                    warningLow = new System.Collections.ObjectModel.ObservableCollection<bool>(channelLabels.Select(label => false)),
                                    warningHigh = new System.Collections.ObjectModel.ObservableCollection<bool>(channelLabels.Select(label => false))
                                },
                                analogLabels = new System.Collections.ObjectModel.ObservableCollection<string>(this.analogChannels.Select(ac => ac.Item1)),
                                analogData = new System.Collections.ObjectModel.ObservableCollection<double?>(),
                                channelLabels = new System.Collections.ObjectModel.ObservableCollection<string>(channelLabels),
                                channelData = new System.Collections.ObjectModel.ObservableCollection<int>(),
                                location = new SimplifiedLocation(),
                                recordStatus = new RecordStatus(),
                                group = new SimplifiedGroup(),
                                preset = new SimplifiedPreset
                                {
                                    sampleParam = new SampleParam()
                                },
                                user = new User(null, null, null, 3, null, null, null, "", "", null, null, null, "userGenerated"),
                                validAnalogs = new System.Collections.ObjectModel.ObservableCollection<bool>(this.analogChannels.Select(ac => ac.Item1 != null)),
                                validChannels = new System.Collections.ObjectModel.ObservableCollection<bool>(channelLabels.Select(label => label != null)),

                            };

                            // The timestamp is parsed with invariant culture and converted to UTC;
                            // a time with no zone is treated as local.
                            if (this.headerIndexes[0].Value.HasValue)
                                sample.timestamp = DateTime.Parse(columns[this.headerIndexes[0].Value.Value], CultureInfo.InvariantCulture).ToUniversalTime();
                            if (this.headerIndexes[1].Value.HasValue)
                                sample.location.name = columns[this.headerIndexes[1].Value.Value];
                            // sampleTime is set before the channel loop because normalized
                            // channels need it for conversion. Without a "Sample (s)" column it
                            // keeps its default.
                            if (this.headerIndexes[2].Value.HasValue)
                                sample.preset.sampleParam.sampleTime = int.Parse(columns[this.headerIndexes[2].Value.Value]);
                            if (this.headerIndexes[3].Value.HasValue)
                                sample.group.Name = columns[this.headerIndexes[3].Value.Value];
                            if (this.headerIndexes[5].Value.HasValue)
                                sample.user.username = columns[this.headerIndexes[5].Value.Value];
                            if (this.headerIndexes[6].Value.HasValue)
                                sample.batch = columns[this.headerIndexes[6].Value.Value];
                            // Each status flag is true for any text other than "none", in any
                            // letter case, including empty text.
                            if (this.headerIndexes[7].Value.HasValue)
                                sample.recordStatus.warning = columns[this.headerIndexes[7].Value.Value].ToLowerInvariant() != "none";
                            if (this.headerIndexes[8].Value.HasValue)
                                sample.recordStatus.alarm = columns[this.headerIndexes[8].Value.Value].ToLowerInvariant() != "none";
                            if (this.headerIndexes[9].Value.HasValue)
                                sample.recordStatus.flow = columns[this.headerIndexes[9].Value.Value].ToLowerInvariant() != "none";
                            if (this.headerIndexes[10].Value.HasValue)
                                sample.recordStatus.laser = columns[this.headerIndexes[10].Value.Value].ToLowerInvariant() != "none";
                            if (this.headerIndexes[11].Value.HasValue)
                                sample.recordStatus.service = columns[this.headerIndexes[11].Value.Value].ToLowerInvariant() != "none";

                            // Analog values are appended in analogChannels order, so they line up
                            // with analogLabels. An empty cell becomes null.
                            foreach (var ac in this.analogChannels)
                            {
                                double? value = ac.Item3(columns[ac.Item2]);
                                sample.analogData.Add(value);
                            }

                            // Raw count columns take precedence, and normalized columns are used
                            // only when no raw column exists. A raw cell that is not a whole
                            // number fails the whole row.
                            if (this.particleChannels?.Count > 0)
                            {
                                foreach (var pc in this.particleChannels)
                                {
                                    sample.channelData.Add(int.Parse(columns[pc.Value]));
                                }
                            }
                            else
                            {
                                foreach (Tuple<string, int, string> npc in this.normalizedParticleChannels)
                                {
                                    // Converts a concentration back to a whole count from its
                                    // unit, the sample time and the file's flow rate and unit.
                                    // Normalization.CalculateRoundedRawValue does the arithmetic.
                                    int rawValue = Normalization.CalculateRoundedRawValue(
                                        double.Parse(columns[npc.Item2], CultureInfo.InvariantCulture),
                                        npc.Item3, sample.preset.sampleParam.sampleTime, this.FlowRate, this.FlowUnit);
                                    sample.channelData.Add(rawValue);
                                }
                            }

                            // A sample is added only when every field parsed. Any exception above
                            // discards it and counts one failed row instead.
                            this.Samples.Add(sample);
                            report.GoodRecords++;
                        }
                        catch (Exception)
                        {
                            report.FailedRecords++;
                        }

                        // Progress goes out whenever the processed total hits a multiple of 100.
                        // Rows rejected for their field count skip this check, so the report at
                        // that total may not be sent.
                        if ((report.GoodRecords + report.FailedRecords) % 100 == 0)
                        {
                            reportBack?.Report(report);
                        }
                    }

                    return true;
                }
                catch (Exception)
                {
                    return false;
                }
            });
        }

        /// <summary>
        /// Reads every remaining line once, since the DataLines guard blocks later calls. Empty
        /// lines are dropped, and a line that fails to read is stored as null.
        /// </summary>
        protected void ReadDataLines()
        {
            if (this.DataLines != null)
                return;

            DataLines = new List<string>();
            while (this.fileStream.Peek() != -1)
            {
                // NOTE: Some older version of Apex files have issues, they use LF as a line termination character
                // instead of the Microsoft default CR-LF. So some rows contain rows with a LF at the end 
                // resulting in the misalignment of csv data.
                // We read line-by-line instead of accumulation using fileReader.ReadToEnd()
                try
                {
                    string line = this.fileStream.ReadLine();
                    if (string.IsNullOrEmpty(line))
                        continue;

                    DataLines.Add(line);
                }
                catch (Exception)
                {
                    DataLines.Add(null);
                }
                
            }

            this.TotalRecords = DataLines.Count;
        }

        /// <summary>
        /// Classifies each column in turn, and the first match wins: a fixed header name, an analog
        /// title, a numeric name (raw count), then a "size/unit" name (normalized). Names compare
        /// exactly, including case, and columns matching none of these are ignored.
        /// </summary>
        protected void ReadColumnNames()
        {
            string columnNamesLine = this.fileStream.ReadLine();

            // Requires a decimal point and one of the three units. "0.5/m³" gives label "0.5" and
            // unit "m³", while "5/L" matches nothing.
            var normPcRegex = new System.Text.RegularExpressions.Regex(@"^(\d+\.\d+)/(m³|ft³|L)$");

            this.ColumnNames = columnNamesLine.Split(',');
            this.analogChannels = new List<Tuple<string, int, Func<string, double?>>>();
            this.particleChannels = new List<MutableKeyValuePair<string, int>>();
            this.normalizedParticleChannels = new List<Tuple<string, int, string>>();

            for (int i = 0; i < this.ColumnNames.Length; i++)
            {
                MutableKeyValuePair<string, int?> headerIndex = this.headerIndexes.FirstOrDefault(hi => hi.Key.Equals(this.ColumnNames[i]));
                if (headerIndex != null)
                {
                    // If a header name appears twice, its later column position overwrites the
                    // earlier one.
                    headerIndex.Value = i;
                    continue;
                }

                var analogCsvHeaderName = this.analogCsvHeaderNames.FirstOrDefault(acsv => acsv.Item1.Equals(this.ColumnNames[i]));
                if (analogCsvHeaderName != null)
                {
                    this.analogChannels.Add(new Tuple<string, int, Func<string, double?>>(analogCsvHeaderName.Item2,
                        i, analogCsvHeaderName.Item3));
                    continue;
                }

                // A name such as "0.5" parses as a number and becomes a raw channel labeled "0.5".
                // "0.5/L" does not parse as a number, so it falls through to the normalized test.
                if (double.TryParse(this.ColumnNames[i], NumberStyles.Any,CultureInfo.InvariantCulture, out double _))
                {
                    this.particleChannels.Add(new MutableKeyValuePair<string, int>
                    {
                        Key = this.ColumnNames[i],
                        Value = i
                    });

                    continue;
                }

                var match = normPcRegex.Match(this.ColumnNames[i]);
                if (match.Success)
                {
                    this.normalizedParticleChannels.Add(new Tuple<string, int, string>(match.Groups[1].ToString(), i, match.Groups[2].ToString()));
                }
            }
        }
    }
}
