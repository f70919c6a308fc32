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
        SkipRecords,

        /// <summary>
        /// The location assignment screen's "Assign locations": each missing location takes the
        /// name chosen for it from a location list (as AssignNew)
        /// </summary>
        Replace = AssignNew,

        /// <summary>
        /// The location assignment screen's "Ignore missing locations": the records keep the
        /// instrument's own location names (as KeepExisting)
        /// </summary>
        Ignore = KeepExisting,

        /// <summary>
        /// The location assignment screen's "Map to a single location"
        /// </summary>
        MapSingle
    }
}
