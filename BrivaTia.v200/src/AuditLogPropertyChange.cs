namespace BrivaTia.v200.Concretes
{
    /// <summary>
    /// Wraps a logged value so AuditLogger.GetIdentifyingPropertyValue can name it.
    /// </summary>
    public class AuditLogPropertyChange
    {
        public object Target { get; set; }
    }
}
