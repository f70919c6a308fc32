namespace QuaveTix.ViewModels
{
    /// <summary>
    /// The bracketing mode
    /// </summary>
    public enum BracketMode 
    {
        /// <summary>
        /// Bracketing is disabled
        /// </summary>
        Disabled,

        /// <summary>
        /// The classic
        /// </summary>
        Legacy,

        /// <summary>
        /// The bracketing should follow the comms
        /// </summary>
        CommSupport
    }
}
