/*
 * Keeps the instrument group names as static string fields. GetGroupNames collects their values
 * through reflection, so callers get every group name without the list being written out again.
 */
using System.Linq;
using System.Reflection;

namespace BrivaTia.v101.Concretes;

public class GalriNorInstrumentGroups
{
	public static readonly string AuditTrail = "auditTrail";
	public static readonly string AutoDiscovery = "autoDiscovery";
	public static readonly string Calibration = "calibration";
	public static readonly string Command = "command";
	public static readonly string CurrentSettings = "currentSetting";
	public static readonly string DataRecord = "dataRecord";
	public static readonly string DataReport = "dataReport";
	public static readonly string ImportExport = "instrumentConfig";
	public static readonly string InstrumentSetting = "instrumentSetting";

	public static readonly string Location = "location";
	public static readonly string Recipe = "recipe";
	public static readonly string Room = "room";
	public static readonly string Status = "status";
	public static readonly string User = "user";


	public static string[] GetGroupNames()
	{
		var type = typeof(GalriNorInstrumentGroups);

		// GetRuntimeFields returns every field declared on the type, so any field added here
		// appears in the result automatically. For static fields GetValue ignores its argument,
		// and reflection does not promise declaration order.
		return type.GetRuntimeFields()
			.Select(field => field.GetValue(type).ToString())
			.ToArray();
	}
}
