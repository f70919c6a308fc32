/*
 * Permissions a user can hold, covering user and configuration management, audit and data viewing,
 * and editing or deleting stored results.
 */
namespace QuaveTix.Authentication
{
    public enum UserPermissions
    {
        ManageAppUsers,
        ManageInstrumentConfiguration,
        ConfigureInstrumentUsers,
        ViewAuditTrail,
        ViewInstrumentData,
        ManageAppConfiguration,
        DeleteComplianceReports,
        DeleteGraphs,
        EditGraphs,
        DeleteDataTables,
        EditDataTables
    }
}
