/*
 * Loads default configuration files that are embedded as resources in the versioned instrument
 * assemblies, and classifies an instrument configuration by its model text. GetConfigType maps the
 * model to an ApexConfigType. GetPrettyString turns that type into a resource name stem. The first
 * GenerateNewConfig overload appends ".lscx" to the stem. The second overload picks the assembly
 * for the requested config file version and returns that resource's raw bytes.
 */
using BrivaTia.Communication;
using System;
using System.IO;
using System.Linq;
using BrivaTia.v101;
using BrivaTia.v200;
using BrivaTia.v210;
using BrivaTia.v220;
using BrivaTia.v230;
using BrivaTia.v240;
using BrivaTia.v250;
using BrivaTia.v260;

namespace BrivaTia.Instrument
{
    public static class InstrumentConfigExt
    {
        public static byte[] GenerateNewConfig(ApexConfigType type, string configFileVersion)
        {
            // Unknown gives an empty stem, and an unlisted enum value gives null, which
            // interpolates as empty. Both cases produce just ".lscx" as the suffix to match.
            return GenerateNewConfig($"{type.GetPrettyString()}.lscx", configFileVersion);
        }

        public static byte[] GenerateNewConfig(string embeddedResourceFilename, string configFileVersion)
        {
            System.Reflection.Assembly assembly;
            
            // Matching is exact string equality, so "2.4" is accepted but "2.40" or "2.04" fall to
            // the default and return null. "2.01" loads from the v210 assembly, "2.02" from v220
            // and "2.03" from v230.
            switch (configFileVersion)
            {
                case "2.00":
                    assembly = typeof(BrivaTia.v200.GalriNorInstrument).Assembly;
                    break;
                case "2.01":
                    assembly = typeof(BrivaTia.v210.GalriNorInstrument).Assembly;
                    break;
                case "2.02":
                    assembly = typeof(BrivaTia.v220.GalriNorInstrument).Assembly;
                    break;
                case "2.03":
                    assembly = typeof(BrivaTia.v230.GalriNorInstrument).Assembly;
                    break;
                case "2.4":
                    assembly = typeof(BrivaTia.v240.GalriNorInstrument).Assembly;
                    break;
                case "2.5":
                    assembly = typeof(BrivaTia.v250.GalriNorInstrument).Assembly;
                    break;
                case "2.6":
                    assembly = typeof(BrivaTia.v260.GalriNorInstrument).Assembly;
                    break;
                default:
                    return null;
            }

            

            // Single throws InvalidOperationException when no resource name, or more than one,
            // ends with the given filename.
            using (var stream = assembly.GetManifestResourceStream(assembly.GetManifestResourceNames()
                .Single(manifestResourceName => manifestResourceName.EndsWith(embeddedResourceFilename))))
            using (var binaryReader = new BinaryReader(stream))
            {
                return binaryReader.ReadBytes((int)stream.Length);
            }
        }

        public static ApexConfigType GetConfigType(this IInstrumentConfigBase item)
        {
            // The model is lower-cased and searched for substrings; a null item, Validation or
            // Model makes the comparison false and falls through. The "z3" test runs first, so a
            // model such as "Z350" is classified as GalriNor3Standard.
            if (item?.Validation?.Model?.ToLower().Contains("z3") == true)
                return ApexConfigType.GalriNor3Standard;
            
            if (item?.Validation?.Model?.ToLower().Contains("z50") == true)
                return ApexConfigType.GalriNor50Standard;

            return ApexConfigType.Unknown;
        }

        public static string GetPrettyString(this ApexConfigType type)
        {
            switch (type)
            {
                case ApexConfigType.GalriNor3Standard :
                    return "GalriNor3";
                case ApexConfigType.GalriNor50Standard :
                    return "GalriNor50";
                case ApexConfigType.Unknown :
                    return string.Empty;
                default:
                    return null;
            }
        }
    }
}
