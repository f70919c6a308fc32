/*
 * Views the main panel can show, such as dashboard, configurations and audit log.
 */
namespace QuaveTix.Controls.MainPanel
{
    public enum MainPanelType
    {
        Dashboard,
        ConfigSelection,
        InstrumentConfig,
        LegacyConfig,
        LegacyConfigSelection,
        AuditLog,
        DDTPConfig,
        DDTPConfigSelection
    }
}
