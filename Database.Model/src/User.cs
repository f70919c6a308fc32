/*
 * A login account keyed by Username, holding a hashed password with its separate salt, role text,
 * a numeric access level, and login and lockout bookkeeping.
 */
namespace Database.Model
{
  using System;
  using System.ComponentModel.DataAnnotations;

  public class User
  {
    [Key]
    public string Username { get; set; }

    public string Email { get; set; }

    public string FirstName { get; set; }

    public string LastName { get; set; }

    public string HashedPassword { get; set; }

    public string HashedPasswordSalt { get; set; }

    public string Roles { get; set; }

    /// <summary>
    /// 0=OPERATOR
    /// 1=SAMPLER_MANAGER
    /// 2=ADMINISTRATOR
    /// 3=SYSTEM_ADMINISTRATOR
    /// </summary>
    public int Level { get; set; }

    /// <summary>
    /// The property has no setter, so EF Core maps no column for it. Only the single Level value
    /// equal to AccessLevel.SystemAdministrator makes it true.
    /// </summary>
    public bool IsAdmin => Level == (int) AccessLevel.SystemAdministrator;

    public string AccountType { get; set; }

    public DateTime LastLogin { get; set; }

    public DateTime CreatedOn { get; set; }

    public DateTime PasswordCreatedOn { get; set; }

    public int ConsecutiveFailedLogins { get; set; }

    /// <summary>
    /// Non-nullable, so an account that was never locked holds DateTime.MinValue unless some other
    /// value is assigned.
    /// </summary>
    public DateTime AccountLockedOn { get; set; }
  }
}
