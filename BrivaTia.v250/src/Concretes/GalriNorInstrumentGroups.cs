/*
 * Builds one list of instrument group names by reading the static string fields of the v200 groups
 * class and of this class through reflection, so new fields here join the list.
 */
using BrivaTia.v200.Concretes;
using System.Linq;
using System.Reflection;

namespace BrivaTia.v250.Concretes
{
    public class GalriNorInstrumentGroups
    {
        public static readonly string WifiCert = "wifiCert";

        public static string[] GetGroupNames()
        {
            string[] v200Groups =
               typeof(BrivaTia.v200.Concretes.GalriNorInstrumentGroups).GetRuntimeFields().Select(field => field.GetValue(typeof(BrivaTia.v200.Concretes.GalriNorInstrumentGroups)).ToString()).ToArray();

            string[] v250Groups =
               typeof(GalriNorInstrumentGroups).GetRuntimeFields().Select(field => field.GetValue(typeof(GalriNorInstrumentGroups)).ToString()).ToArray();

            // The v200 names come first and the v250 names follow, and Concat keeps any name found
            // in both classes, so duplicates stay in the result.
            return v200Groups.Concat(v250Groups).ToArray();
        }
    }
}
