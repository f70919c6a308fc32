namespace Database.Model
{
    /// <summary>
    /// Description gives the display text shown for each member; the stored value is the member
    /// name, as the "LegacyOther" default for LegacyLocationList.Type shows.
    /// </summary>
    public enum ConfigurationType
    {
        [System.ComponentModel.Description("Apex Z3")]  GalriNor3,
        [System.ComponentModel.Description("Apex Z50")] GalriNor50,
        [System.ComponentModel.Description("Apex P")]   ApexP,
        [System.ComponentModel.Description("Solair")]  Solair,
        [System.ComponentModel.Description("Handheld")]  Handheld,
        /// <summary>
        /// Shown as "Other" but stored as "LegacyOther"; renaming it breaks the column default and
        /// existing rows.
        /// </summary>
        [System.ComponentModel.Description("Other")]  LegacyOther,
        [System.ComponentModel.Description("DDTP")]  DDTP,
        [System.ComponentModel.Description("Vertex")]  Vertex,
    }
}
