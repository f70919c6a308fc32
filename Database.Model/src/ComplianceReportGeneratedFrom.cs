/*
 * Lists the sources a compliance report can be recorded as generated from.
 */
namespace Database.Model
{
	public enum ComplianceReportGeneratedFrom
	{
		XChange,
		GalriNor,
		ComplianceReportPage,
		ComplianceReportCreator
	}
}
