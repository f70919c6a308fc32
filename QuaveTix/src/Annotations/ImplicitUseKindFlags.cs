namespace QuaveTix.Annotations
{
    using System;

    /// <summary>
    /// Should be used on attributes and causes ReSharper 
    /// to not mark symbols marked with such attributes as unused
    /// (as well as by other usage inspections)
    /// </summary>
    [Flags]
    public enum ImplicitUseKindFlags
    {
        /// <summary>
        /// Base type inspection for result attribute
        /// </summary>
        Default = Access | Assign | InstantiatedWithFixedConstructorSignature,

        /// <summary>
        /// Inspection for access to the symbol
        /// </summary>
        Access = 1,

        /// <summary>
        /// Inspection for assignment of the symbol
        /// </summary>
        Assign = 2,

        /// <summary>
        /// Instantiation of a class with fixed constructor signature (no constructor or one marked by any ImplicitUseKindFlags attribute).
        /// </summary>
        InstantiatedWithFixedConstructorSignature = 4,

        /// <summary>
        /// Instantiation of a the class.
        /// </summary>
        InstantiatedNoFixedConstructorSignature = 8
    }
}
