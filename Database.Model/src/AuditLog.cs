/*
 * Holds one audit entry: a named property's before and after values on an identified item, who
 * changed it and when, and an optional comment with its own author and time.
 */
using System;

namespace Database.Model
{
    public class AuditLog
    {
        /// <summary>
        /// Nullable, so an entry need not be tied to an instrument.
        /// </summary>
        public int? InstrumentId { get; set; }
        public string ConfigFileName { get; set; }
        public ConfigurationType? ConfigurationType { get; set; }
        public int AuditLogId { get; set; }
        public string Identifier { get; set; }
        public string PropertyName { get; set; }
        public string Before { get; set; }
        public string After { get; set; }
        public bool IsCollectionModified { get; set; }
        public string Username { get; set; }
        public DateTime CreatedOn { get; set; }
        public string Comment { get; set; }
        public string CommentUsername { get; set; }
        public DateTime? CommentCreatedOn { get; set; }

        // EF proxy navigation property
        public virtual Instrument Instrument { get; set; }
    }
}
