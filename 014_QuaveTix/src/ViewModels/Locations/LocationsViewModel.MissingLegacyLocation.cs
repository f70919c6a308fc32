namespace QuaveTix.ViewModels.Locations
{
    /// <summary>
    /// An enum with the options for how to handle missing locations from a different database
    /// </summary>
    public enum LegacyMissingLocationResolution
    {
        /// <summary>
        /// Create a new location and assign data to it
        /// </summary>
        AssignNew,

        /// <summary>
        /// Assign all missing locations to the first existing location in the current database
        /// </summary>
        KeepExisting,

        /// <summary>
        /// Skip all records stored in missing locations
        /// </summary>
        SkipRecords
    }
}
