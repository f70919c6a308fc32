namespace QuaveTix.ViewModels
{
    /// <summary>
    /// What is shown on the display
    /// </summary>
    public enum DisplaySelection
    {
        /// <summary>
        /// Nothing is shown
        /// </summary>
        None,

        /// <summary>
        /// Data is shown
        /// </summary>
        Data,

        /// <summary>
        /// Information is shown
        /// </summary>
        Information
    }
}
