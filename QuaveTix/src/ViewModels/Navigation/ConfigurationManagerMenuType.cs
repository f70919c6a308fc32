namespace QuaveTix.ViewModels.Navigation
{
    /// <summary>
    /// An enum of all possible menu types in this nav stack
    /// </summary>
    public enum ConfigurationManagerMenuType
    {
        /// <summary>
        /// A list of all GalriNor config files on the local disk
        /// </summary>
        GalriNor,

        /// <summary>
        /// A list of all config files that have been uploaded from legacy instruments
        /// </summary>
        Legacy
    }
}
