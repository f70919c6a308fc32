using System;

namespace BrivaTia.Helper
{
    /// <summary>
    /// Maps LSCx configuration file version strings to firmware versions; the match is an exact
    /// string comparison, so "2.04" does not match "2.4".
    /// </summary>
    public static class Configuration
    {
        // GalriNor .LSCx configuration file versions

        public const string LSCxFileVersion200 = "2.00";
        // 2.00 Release: Initial Revision

        public const string LSCxFileVersion201 = "2.01"; // Aeron-specific (obsolete)
        // 2.01 Release: Add sample volume to sample profiles

        public const string LSCxFileVersion202 = "2.02";
        // 2.02 Release: Adjusted parameters
        //               Added new parameters

        public const string LSCxFileVersion203 = "2.03";
        // 2.03 Release: SurroundingDAQGroupLabel summary statistics values normalized over 
        //               SurroundingDAQTotalVolumeAtDAQResampleTime  instead of SurroundingDAQTotalVolumeAtSampleTime
        //               Gas measurements are computed at DAQResampleTime  instead of SampleTime

        public const string LSCxFileVersion204 = "2.4"; // Eclipse-specific
        // 2.04 Release: Adjusted parameters
        //               Added new parameters
        //               Refactor to remove configuration file v2.01 which was Aeron-specific and obsolete

        public const string LSCxFileVersion205 = "2.5"; // Eclipse-specific
        // 2.05 Release: Adjusted parameters
        //               Added new parameters

        public const string LSCxFileVersion206 = "2.6"; // Eclipse-specific
        // 2.06 Release: Adjusted parameters
        //               Refactored Integration setting into DAQResampleTimeSec and RelativeHumidityPercent

        public const string LSCxFileVersion207 = "2.7"; // Eclipse-specific
        // 2.07 Release: Added Pc4SDcardSaveMinute262

        // GalriNor firmware versions

        public static readonly Version FirmwareVersion20 = new Version(2, 0);
        /// <summary>
        /// Each firmware minor number equals the LSCx version increment, e.g. file "2.03" maps to
        /// 2.3 and "2.7" maps to 2.7.
        /// </summary>
        public static readonly Version FirmwareVersion21 = new Version(2, 1);
        public static readonly Version FirmwareVersion22 = new Version(2, 2);
        public static readonly Version FirmwareVersion23 = new Version(2, 3);
        public static readonly Version FirmwareVersion24 = new Version(2, 4);
        public static readonly Version FirmwareVersion25 = new Version(2, 5);
        public static readonly Version FirmwareVersion26 = new Version(2, 6);
        public static readonly Version FirmwareVersion27 = new Version(2, 7);

        /// <summary>
        /// Maximum supported Laser Scan Configuration file version.
        /// </summary>
        public static string MaxSupportedConfigFileVersion
        {
            // Versions above this are still mapped by ConvertConfigFileVersionToInstrumentVersion,
            // so the two must be updated together when a version is added.
            get { return LSCxFileVersion206; }
        }

        /// <summary>
        /// Converts Laser Scan Configuration (LSCx) file version number to the instrument firmware version
        /// in the format Major.Minor.
        /// 
        /// !!!! WARNING - when making changes please be aware, multiple stores depend on the format remaining the same 
        /// and any changes might break something critical.
        /// 
        /// major - Major release version, 2 for GalriNor.
        /// minor - The increment for each LSC file version update.
        /// 
        /// Returns null for an unknown configuration file version.
        /// </summary>
        public static Version ConvertConfigFileVersionToInstrumentVersion(string galriNorConfigFileVersion)
        {
            // Callers must handle null, which is returned for any string not listed, including
            // null and empty input.
            Version galriNorVersion;
            switch (galriNorConfigFileVersion)
            {
                case LSCxFileVersion200:
                    galriNorVersion = FirmwareVersion20;
                    break;
                case LSCxFileVersion201:
                    galriNorVersion = FirmwareVersion21;
                    break;
                case LSCxFileVersion202:
                    galriNorVersion = FirmwareVersion22;
                    break;
                case LSCxFileVersion203:
                    galriNorVersion = FirmwareVersion23;
                    break;
                case LSCxFileVersion204:
                    galriNorVersion = FirmwareVersion24;
                    break;
                case LSCxFileVersion205:
                    galriNorVersion = FirmwareVersion25;
                    break;
                case LSCxFileVersion206:
                    galriNorVersion = FirmwareVersion26;
                    break;
                // File version 2.7 is mapped even though it is above
                // MaxSupportedConfigFileVersion.
                case LSCxFileVersion207:
                    galriNorVersion = FirmwareVersion27;
                    break;
                default:
                    galriNorVersion = null;
                    break;
            }

            return galriNorVersion;
        }
    }
}
