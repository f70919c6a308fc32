using System;

namespace BrivaTia.v200.Concretes
{
    /// <summary>
    /// Tells the AuditLogger how to treat changes of a property: not at all (DisableChangeLogging),
    /// not for changes inside the objects it holds (DisableChangeLoggingOnChildren), or logged
    /// without the old and new values (OmitChangedValues, e.g. passwords).
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public class AuditLoggingAttribute : Attribute
    {
        public bool DisableChangeLogging { get; set; }

        public bool DisableChangeLoggingOnChildren { get; set; }

        public bool OmitChangedValues { get; set; }
    }
}
