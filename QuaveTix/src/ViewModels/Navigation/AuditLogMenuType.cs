namespace QuaveTix.ViewModels.Navigation
{

    /// <summary>
    /// An enum of all possible menu types in this nav stack
    /// </summary>
    public enum AuditLogMenuType
    {
        /// <summary>
        /// The audit log table
        /// </summary>
        AuditLogTable
    }
}
