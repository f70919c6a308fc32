namespace QuaveTix.Annotations
{
    /// <summary>
    /// Specifies the condition type in a method contract.
    /// </summary>
    public enum AssertionConditionType
    {
        /// <summary>
        /// Indicates that the method parameter should be evaluated to true.
        /// </summary>
        IS_TRUE,

        /// <summary>
        /// Indicates that the method parameter should be evaluated to false.
        /// </summary>
        IS_FALSE,

        /// <summary>
        /// Indicates that the method parameter should be null.
        /// </summary>
        IS_NULL,

        /// <summary>
        /// Indicates that the method parameter should be not null.
        /// </summary>
        IS_NOT_NULL
    }
}
