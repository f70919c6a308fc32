namespace QuaveTix.ViewModels
{
    /// <summary>
    /// The authorization level of a user
    /// </summary>
    public enum UserAuthorization
    {
        /// <summary>
        /// Access level of a user, listed from broadest access to narrowest.
        /// </summary>
        Manufacturing,

        Service,

        Customer
    }
}
