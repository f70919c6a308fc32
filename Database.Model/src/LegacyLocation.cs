/*
 * A numbered location within a legacy location list. ConfigDbContext makes LegacyLocationListId
 * plus LocationNumber an alternate key and indexes Name, ShortName and GroupName.
 */
namespace Database.Model
{
  using BrivaTia.v200.Concretes;
  using BrivaTia.v200.Interfaces;
  using System.ComponentModel.DataAnnotations;
  using System.ComponentModel.DataAnnotations.Schema;

  public class LegacyLocation
  {
    public virtual string GroupName { get; set; }
    public virtual int LegacyLocationListId { get; set; }
    public virtual int LegacyLocationId { get; set; }
    public virtual int LocationNumber { get; set; }
    public virtual string Name { get; set; }
    public virtual string ShortName { get; set; }
  }
}
