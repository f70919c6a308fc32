/*
 * Keeps one shared PropertyChangedEventArgs per property name, so code raising PropertyChanged can
 * pass a ready object instead of allocating a new one on every change. Each field is static
 * readonly and is built once, when the class is first used. The args carry only the name and
 * cannot change after creation, so one instance can serve any number of objects.
 */
using System.ComponentModel;

/// <summary>
/// The fields are in alphabetical order, and each string must equal its field name; a mismatch
/// would report a change to the wrong property.
/// </summary>
static class PropertyChangedEventArgsCache
{
	/// <summary>
	/// AlarmLimit, the two Channel fields, IsEditable and IsEnabled match no column in the
	/// snapshot. Every other name here matches a ComplianceReport column, for example RoomArea.
	/// </summary>
	internal static readonly PropertyChangedEventArgs AlarmLimit = new PropertyChangedEventArgs("AlarmLimit");
	internal static readonly PropertyChangedEventArgs CertificationAlarmLimits = new PropertyChangedEventArgs("CertificationAlarmLimits");
	internal static readonly PropertyChangedEventArgs CertificationClassOrGrade = new PropertyChangedEventArgs("CertificationClassOrGrade");
	internal static readonly PropertyChangedEventArgs CertificationType = new PropertyChangedEventArgs("CertificationType");
	internal static readonly PropertyChangedEventArgs ChannelIsToggleEnabled = new PropertyChangedEventArgs("ChannelIsToggleEnabled");
	internal static readonly PropertyChangedEventArgs ChannelSize = new PropertyChangedEventArgs("ChannelSize");
	internal static readonly PropertyChangedEventArgs ComplianceReportId = new PropertyChangedEventArgs("ComplianceReportId");
	internal static readonly PropertyChangedEventArgs CreatedByUsername = new PropertyChangedEventArgs("CreatedByUsername");
	internal static readonly PropertyChangedEventArgs CreatedOn = new PropertyChangedEventArgs("CreatedOn");
	internal static readonly PropertyChangedEventArgs DataEndDate = new PropertyChangedEventArgs("DataEndDate");
	internal static readonly PropertyChangedEventArgs DataStartDate = new PropertyChangedEventArgs("DataStartDate");
	internal static readonly PropertyChangedEventArgs GeneratedFrom = new PropertyChangedEventArgs("GeneratedFrom");
	internal static readonly PropertyChangedEventArgs GeneratedOn = new PropertyChangedEventArgs("GeneratedOn");
	internal static readonly PropertyChangedEventArgs GeneratedPdf = new PropertyChangedEventArgs("GeneratedPdf");
	internal static readonly PropertyChangedEventArgs IsEditable = new PropertyChangedEventArgs("IsEditable");
	internal static readonly PropertyChangedEventArgs IsEnabled = new PropertyChangedEventArgs("IsEnabled");
	internal static readonly PropertyChangedEventArgs Name = new PropertyChangedEventArgs("Name");
	internal static readonly PropertyChangedEventArgs RoomAirFlow = new PropertyChangedEventArgs("RoomAirFlow");
	internal static readonly PropertyChangedEventArgs RoomArea = new PropertyChangedEventArgs("RoomArea");
	internal static readonly PropertyChangedEventArgs RoomAreaUnits = new PropertyChangedEventArgs("RoomAreaUnits");
	internal static readonly PropertyChangedEventArgs RoomStatus = new PropertyChangedEventArgs("RoomStatus");
	internal static readonly PropertyChangedEventArgs SampleGroupsCsv = new PropertyChangedEventArgs("SampleGroupsCsv");
	internal static readonly PropertyChangedEventArgs SampleLocationsCsv = new PropertyChangedEventArgs("SampleLocationsCsv");
}
