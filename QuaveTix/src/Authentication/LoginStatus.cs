/*
 * Outcomes of a login attempt.
 */
namespace QuaveTix.Authentication
{
    public enum LoginStatus
    {
        OK,
        InvalidUsername,
        IncorrectPassword,
        AccountIsLocked,
        PasswordChangeRequired,
        Error,
        /// <summary>
        /// These aliases share earlier values, so Success equals OK.
        /// </summary>
        Success = OK,
        InvalidPassword = IncorrectPassword,
        PasswordAgeExpired = PasswordChangeRequired
    }
}
