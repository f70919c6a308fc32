namespace QuaveTix.Annotations
{
    using System;

    /// <summary>
    /// Specify what is considered to be used implicitly 
    /// when marked with <see cref="MeansImplicitUseAttribute"/>
    /// 
    /// default is Itself
    /// </summary>
    [Flags]
    public enum ImplicitUseTargetFlags
    {
        /// <summary>
        /// Itself marked implicitly used
        /// </summary>
        Default = Itself,

        /// <summary>
        /// Only the symbol marked with attribute considered to be used
        /// </summary>
        Itself = 1,

        /// <summary>
        /// Members of entity marked with attribute are considered to be used
        /// (For instance, all values in enum marked with appropriate attribute all values considered implicitly being used 
        /// </summary>
        Members = 2,

        /// <summary>
        /// Members of entity marked with attribute considered to be used
        /// </summary>
        WithMembers = Itself | Members
    }
}
