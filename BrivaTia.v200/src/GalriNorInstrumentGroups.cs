/*
 * Defines the string keys of the instrument groups as static fields and lists their values at run
 * time. GetGroupNames reads the fields by reflection, so a field added here joins that list with
 * no other change.
 */
using System;
using System.Linq;
using System.Reflection;

namespace BrivaTia.v200.Concretes
{
    public class GalriNorInstrumentGroups
    {
        public static readonly string AuditTrail = "auditTrail";
        public static readonly string AutoDiscovery = "autoDiscovery";
        public static readonly string Calibration = "calibration";
        public static readonly string Command = "command";
        public static readonly string CurrentSettings = "currentSetting";
        public static readonly string DataRecord = "dataRecord";
        public static readonly string DataReport = "dataReport";
        public static readonly string Group = "group";
        public static readonly string ImportExport = "instrumentConfig";
        public static readonly string InstrumentSetting = "instrumentSetting";
        public static readonly string Location = "location";
        public static readonly string ManufacturerInfo = "manufacturerInfo";
        public static readonly string Passcode = "passcode";
        public static readonly string Preset = "preset";
        public static readonly string Recipe = "recipe";
        public static readonly string Certification = "certification";
        public static readonly string Status = "status";
        public static readonly string User = "user";
        public static readonly string Zone = "zone";
        public static readonly string ThirdPartyAPI = "thirdPartyAPI";
        public static readonly string ProgressStatus = "progressStatus";
        public static readonly string Authentication = "authentication";

        public static string[] GetGroupNames()
        {
            Type type = typeof(GalriNorInstrumentGroups);

            // GetRuntimeFields also returns non-public fields. The type argument is ignored for
            // static fields, but an instance field would make GetValue throw, and a null field
            // would fail at ToString. The array holds the values rather than the names, so
            // ImportExport contributes instrumentConfig. Their order is whatever reflection gives,
            // which is not promised to be declaration order.
            return type.GetRuntimeFields().Select((field) => field.GetValue(type).ToString()).ToArray();
        }
    }
}
