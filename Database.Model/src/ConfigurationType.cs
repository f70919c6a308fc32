/*
 * Lists the configuration types, each with a Description attribute carrying its display text,
 * which differs from the member name for several members; for example, GalriNor3 shows as Apex Z3.
 * No member has an explicit number, so each takes its position: GalriNor3 is 0, Vertex is 7,
 * GalriNor100 is 8 and iMAX is 27.
 */
namespace Database.Model
{
    public enum ConfigurationType
    {
        [System.ComponentModel.Description("Apex Z3")]  GalriNor3,
        [System.ComponentModel.Description("Apex Z50")] GalriNor50,
        [System.ComponentModel.Description("Apex P")]   ApexP,
        [System.ComponentModel.Description("Solair")]  Solair,
        [System.ComponentModel.Description("Handheld")]  Handheld,
        /// <summary>
        /// The snapshot's LegacyLocationList.Type column defaults to the text LegacyOther, which
        /// matches this member name, so renaming the member would leave that default naming no
        /// member.
        /// </summary>
        [System.ComponentModel.Description("Other")]  LegacyOther,
        [System.ComponentModel.Description("DDTP")]  DDTP,
        [System.ComponentModel.Description("Vertex")]  Vertex,
        // Members named by the callers; added after the stored ones, which keep their values.
        [System.ComponentModel.Description("Apex Z100")]  GalriNor100,
        /// <summary>
        /// Inserting a member above this one would shift the position, and so the number, of every
        /// member after it.
        /// </summary>
        [System.ComponentModel.Description("Apex")]  Apex,
        [System.ComponentModel.Description("Portable Apex")]  PortableApex,
        [System.ComponentModel.Description("Eos")]  Eos,
        [System.ComponentModel.Description("GalriNor")]  GalriNor,
        [System.ComponentModel.Description("GalriNor Pro")]  GalriNorPro,
        [System.ComponentModel.Description("ImmLp")]  ImmLp,
        [System.ComponentModel.Description("Unknown")]  Unknown,
        [System.ComponentModel.Description("Lscx Config")]  LscxConfig,
        [System.ComponentModel.Description("Indicator")]  Indicator,
        [System.ComponentModel.Description("Legacy")]  Legacy,
        [System.ComponentModel.Description("Sample Train")]  SAMPLE_TRAIN_INSTRUMENT,
        [System.ComponentModel.Description("Instrument")]  Instrument,
        [System.ComponentModel.Description("Application")]  Application,
        [System.ComponentModel.Description("eAPEXtp")]  eAPEXtp,
        [System.ComponentModel.Description("eAPEXtp2")]  eAPEXtp2,
        [System.ComponentModel.Description("fAPEXxp")]  fAPEXxp,
        [System.ComponentModel.Description("pMAXxp")]  pMAXxp,
        [System.ComponentModel.Description("eRAXxp")]  eRAXxp,
        [System.ComponentModel.Description("iMAX")]  iMAX,
    }
}
