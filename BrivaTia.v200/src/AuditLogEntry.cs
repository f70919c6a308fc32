/*
 * Holds one audited change and turns it into a readable sentence. The change is described by an
 * identifier that starts the sentence, the property name, the values before and after, and, for
 * collection changes, the index on each side. ToString chooses the wording from which of Before
 * and After are null and how the two indexes compare. It names each value by
 * AuditLogger.GetIdentifyingPropertyValue, or by the value itself when that returns null.
 */
using System;

namespace BrivaTia.v200.Concretes
{
    public class AuditLogEntry
    {
        public string Identifier { get; set; }

        // Where the audited changes are being logged to
        public object Parent { get; set; }

        // The object being modified
        public object Object { get; set; }

        public string PropertyName { get; set; }

        public object Before { get; set; }

        public object After { get; set; }

        /// <summary>
        /// When true, ToString treats Before and After as collection items and uses the indexes.
        /// When false, it writes a plain from-to sentence and ignores both indexes.
        /// </summary>
        public bool IsCollectionModified { get; set; }

        /// <summary>
        /// ToString reads -1 in either index as no position on that side, but only when the two
        /// indexes differ.
        /// </summary>
        public int CollectionIndexBefore { get; set; }

        public int CollectionIndexAfter { get; set; }

        public DateTime CreatedOn { get; set; }
        public object DataSnapshotBefore { get; set; }


        public override string ToString()
        {
            // Each value is wrapped so AuditLogger.GetIdentifyingPropertyValue can pick a naming
            // value from it. A null result falls back to the raw object in the text.
            AuditLogPropertyChange jsonBefore = new AuditLogPropertyChange { Target = this.Before };
            AuditLogPropertyChange jsonAfter = new AuditLogPropertyChange { Target = this.After };
            if (IsCollectionModified)
            {
                // Collection cases are tested in this order: both null, both set, indexes differ,
                // then one side null with equal indexes. The first match decides the wording.
                if (this.Before == null && this.After == null)
                {
                    return $"'{this.Identifier}' cleared '{this.PropertyName}'";
                }

                if (this.Before != null && this.After != null)
                {
                    return $"'{this.Identifier}' modified '{this.PropertyName}' from '{AuditLogger.GetIdentifyingPropertyValue(jsonBefore) ?? this.Before}' to '{AuditLogger.GetIdentifyingPropertyValue(jsonAfter) ?? this.After}' at index {this.CollectionIndexBefore}";
                }

                // Reached only when exactly one of Before and After is null. For example, Before
                // null, After "A" and indexes -1 and 2 give "moved 'A' in '...' to index 2".
                if (this.CollectionIndexBefore != this.CollectionIndexAfter)
                {
                    if (CollectionIndexBefore == -1)
                    {
                        return $"'{this.Identifier}' moved '{AuditLogger.GetIdentifyingPropertyValue(jsonAfter) ?? this.After}' in '{this.PropertyName}' to index {this.CollectionIndexAfter}";
                    }
                    if (CollectionIndexAfter == -1)
                    {
                        return $"'{this.Identifier}' removed '{AuditLogger.GetIdentifyingPropertyValue(jsonBefore) ?? this.Before}' in '{this.PropertyName}' from index {this.CollectionIndexBefore}";
                    }
                    return $"'{this.Identifier}' moved '{AuditLogger.GetIdentifyingPropertyValue(jsonAfter) ?? this.After}' in '{this.PropertyName}' from index {this.CollectionIndexBefore} to {this.CollectionIndexAfter}";
                }

                // The indexes are equal here, so CollectionIndexAfter gives the position for both
                // the added and the removed wording.
                if (this.Before == null)
                {
                    return $"'{this.Identifier}' added '{AuditLogger.GetIdentifyingPropertyValue(jsonAfter) ?? this.After}' to '{this.PropertyName}' at index {this.CollectionIndexAfter}";
                }

                return $"'{this.Identifier}' removed '{AuditLogger.GetIdentifyingPropertyValue(jsonBefore) ?? this.Before}' from '{this.PropertyName}' at index {this.CollectionIndexAfter}";
            }

            return $"'{this.Identifier}' modified '{this.PropertyName}' from '{AuditLogger.GetIdentifyingPropertyValue(jsonBefore) ?? this.Before}' to '{AuditLogger.GetIdentifyingPropertyValue(jsonAfter) ?? this.After}'";
        }
    }
}
