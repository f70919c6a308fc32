namespace QuaveTix.ViewModels
{
    /// <summary>
    /// Comparator speed
    /// </summary>
    public enum ComparatorType
    {
        /// <summary>
        /// Slow
        /// </summary>
        Slow,

        /// <summary>
        /// Medium
        /// </summary>
        Medium,

        /// <summary>
        /// Fast
        /// </summary>
        Fast
    }
}
