namespace QuaveTix.Authentication
{
    /// <summary>
    /// Outcome of a sign-in attempt; only Success (OK) lets the user in. An expired password
    /// (PasswordAgeExpired) lets the user in but requires a password change, so the two names
    /// are one value.
    /// </summary>
    public enum LoginStatus
    {
        Success,
        OK = Success,
        InvalidUsername,
        InvalidPassword,
        IncorrectPassword = InvalidPassword,
        AccountIsLocked,
        PasswordAgeExpired,
        PasswordChangeRequired = PasswordAgeExpired,
        Error
    }
}
