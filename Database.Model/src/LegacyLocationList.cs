/*
 * A named list of legacy locations that instruments may reference. Type is stored as its enum name
 * with a database default, and the location and instrument lists start empty.
 */
namespace Database.Model
{
  using System.Collections.Generic;
  using BrivaTia.v200.Concretes;
  using BrivaTia.v200.Interfaces;

  public class LegacyLocationList
  {
    public virtual int LegacyLocationListId { get; set; }
    public virtual string Name { get; set; }
    public virtual ConfigurationType Type { get; set; }

    public virtual bool IsDefault { get; set; }
    public virtual List<LegacyLocation> LegacyLocations { get; set; } = new List<LegacyLocation>();
    public virtual List<Instrument> Instruments { get; set; } = new List<Instrument>();
  }
}
