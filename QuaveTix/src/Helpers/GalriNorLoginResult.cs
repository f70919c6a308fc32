namespace QuaveTix.Helpers
{
    /// <summary>
    /// Login result from the instrument table
    /// </summary>
    public enum GalriNorLoginResult
    {
        /// <summary>
        /// Outcome of an instrument login attempt; only Success means the session may proceed, and
        /// each other value names a distinct reason so callers can show a matching message.
        /// </summary>
        Success,
        IncorrectUsernameOrPassword,
        ConnectionError,
        ConfigurationError,
        ExistingUserAlreadyLoggedIn,
        InstrumentNotIdle
    }
}
