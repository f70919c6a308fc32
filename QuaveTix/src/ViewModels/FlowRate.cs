namespace QuaveTix.ViewModels
{
    /// <summary>
    /// The flow rate
    /// </summary>
    public enum FlowRate
    {
        /// <summary>
        /// Low flow rate
        /// </summary>
        Low,

        /// <summary>
        /// High flow rate
        /// </summary>
        High
    }
}
