/*
 * A named setting value, optionally owned by a user through Username; SettingName is required.
 */
namespace Database.Model
{
  using System.ComponentModel.DataAnnotations;

  public class Setting
  {
    public int SettingId { get; set; }

    [Required]
    public string SettingName { get; set; }

    public string Username { get; set; }

    public string Value { get; set; }

    public virtual User User { get; set; }
  }
}
