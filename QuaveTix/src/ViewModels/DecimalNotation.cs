namespace QuaveTix.ViewModels
{
    /// <summary>
    /// The decimal separator notation
    /// </summary>
    public enum DecimalNotation
    {
        /// <summary>
        /// Point as decimal separator
        /// </summary>
        Point,

        /// <summary>
        /// Comma as decimal separator
        /// </summary>
        Comma,

        /// <summary>
        /// Undefined notation
        /// </summary>
        Undefined
    }
}
