namespace QuaveTix.ViewModels.Navigation
{
    /// <summary>
    /// An enum of all possible menu types in this nav stack
    /// </summary>
    public enum SettingsMenuType
    {
        /// <summary>
        /// App settings menu
        /// </summary>
        Settings,

        /// <summary>
        /// User settings menu
        /// </summary>
        Users,

        /// <summary>
        /// Select an express data export .DBF file and process it
        /// </summary>
        ImportExpressData,

        /// <summary>
        /// Edit logos and text for reports
        /// </summary>
        ReportCustomization,
    }
}
