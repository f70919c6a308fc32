namespace QuaveTix.ViewModels.DataDownload
{
    /// <summary>
    /// Combines the flow rate and flow rate units into a single unit.
    /// </summary>
    public class Flow
    {

        /// <summary>
        /// The flow rate, in units of flow.
        /// </summary>
        public double Rate { get; set; }

        /// <summary>
        /// The units of flow as a string.
        /// </summary>
        public string Unit { get; set; }
    }
}
