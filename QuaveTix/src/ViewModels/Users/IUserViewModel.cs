namespace QuaveTix.ViewModels.Users
{
    /// <summary>
    /// Describes what a user needs to provide
    /// </summary>
    public interface IUserViewModel
    {
        /// <summary>
        /// Number of the user on the instrument; null for a user that has not yet been given a
        /// number.
        /// </summary>
        int? UserNumber { get; }

        /// <summary>
        /// Kind of account as shown to the user.
        /// </summary>
        string AccountType { get; }

        /// <summary>
        /// Name the user logs in with.
        /// </summary>
        string Username { get; }

        /// <summary>
        /// True when the user is an administrator on the local machine.
        /// </summary>
        bool IsLocalAdmin { get; }

        /// <summary>
        /// Gets a boolean indicating whether this person is currently logged into the GalriNor software
        /// </summary>
        bool IsLoggedInUser { get; set; }

        /// <summary>
        /// Gets or sets the password currently used to authenticate user
        /// </summary>
        string Password { get; set; }

        /// <summary>
        /// Gets or sets the confirmation of the password used to authenticate user
        /// </summary>
        string PasswordConfirmation { get; set; }

        /// <summary>
        /// Sets a new password; updateSalt also renews the salt, so hashes stored earlier no longer
        /// match. Returns false when the password is not accepted.
        /// </summary>
        bool SetPassword(string newPassword, bool updateSalt = false);

        /// <summary>
        /// When true, new passwords must meet the complexity rules checked in SetPassword.
        /// </summary>
        bool RequireComplexPassword { get; set; }
    }
}
