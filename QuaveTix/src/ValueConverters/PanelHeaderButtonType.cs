namespace QuaveTix.ValueConverters
{
    /// <summary>
    /// The different types of actions for a PanelHeaderButton
    /// </summary>
    public enum PanelHeaderButtonType
    {
        /// <summary>
        /// Action a panel header button performs; the converter maps each value to its own button
        /// appearance.
        /// </summary>
        Add,
        Edit,
        Delete
    }
}
