namespace QuaveTix.ViewModels.Navigation
{
    /// <summary>
    /// An enum of all possible menu types in this nav stack
    /// </summary>
    public enum DataMenuType
    {
        /// <summary>
        /// A simple data table
        /// </summary>
        DataTable,

        /// <summary>
        /// Import menu
        /// </summary>
        Import,

        /// <summary>
        /// Compliance reporting menu
        /// </summary>
        ComplianceReport,

        /// <summary>
        /// Concatenation and graphing menu
        /// </summary>
        Graphs,
    }
}
