using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;

namespace BrivaTia.v200.Concretes
{
    /// <summary>
    /// Change history of one edited object graph (a configuration view model): every change that
    /// the setters report through PropertyChangedNotificationInterceptor, and every change of a
    /// collection in the graph, becomes an AuditLogEntry holding the data snapshot taken before it.
    /// Undo hands back the entry whose DataSnapshotBefore is to be applied, redo the one after the
    /// current position; the caller applies the snapshot and sets CurrentLogIndex to that entry.
    /// The logger that was created, reset or targeted last is the active one. While
    /// AuditLogEntries is null nothing is logged (the callers detach it while loading a snapshot).
    /// </summary>
    public class AuditLogger : INotifyPropertyChanged
    {
        private static readonly string[] IdentifyingPropertyNames = { "name", "username", "configName", "instrumentName", "ConfigName", "Name", "Username" };

        private readonly IEnumerable<Type> auditLoggerTypes;
        private readonly Dictionary<object, AuditLoggingAttribute> childrenOf = new Dictionary<object, AuditLoggingAttribute>(ReferenceComparer.Instance);
        private readonly Dictionary<INotifyCollectionChanged, Tuple<object, string>> collectionOwners = new Dictionary<INotifyCollectionChanged, Tuple<object, string>>(ReferenceComparer.Instance);
        private object target;
        private Func<object> getDataSnapshot;
        private object lastDataSnapshot;
        private bool takingSnapshot;
        private ObservableCollection<AuditLogEntry> auditLogEntries = new ObservableCollection<AuditLogEntry>();

        public AuditLogger(object target, Func<object> getDataSnapshot)
            : this(target, getDataSnapshot, null)
        {
        }

        public AuditLogger(object target, Func<object> getDataSnapshot, IEnumerable<Type> auditLoggerTypes)
        {
            this.auditLoggerTypes = auditLoggerTypes?.ToList();
            ResetLogger(target, getDataSnapshot);
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public ObservableCollection<AuditLogEntry> AuditLogEntries
        {
            get => auditLogEntries;
            set
            {
                auditLogEntries = value;
                // Set back after a snapshot was loaded: the graph may hold new objects now.
                if (value != null)
                {
                    WatchTarget();
                }
            }
        }

        /// <summary>
        /// The entry whose DataSnapshotBefore is the current state (it and the entries after it
        /// are undone); null, or an entry not in the list, means all changes are applied.
        /// </summary>
        public AuditLogEntry CurrentLogIndex { get; set; }

        /// <summary>
        /// Undo: the entry before the current position, or null when nothing is left to undo.
        /// With truncateLog the undone entries are dropped, so they cannot be redone.
        /// </summary>
        public AuditLogEntry GetPreviousDataSnapshot(bool truncateLog)
        {
            var entries = auditLogEntries;
            if (entries == null)
            {
                return null;
            }

            var index = CurrentIndex(entries);
            if (index <= 0)
            {
                return null;
            }

            var entry = entries[index - 1];
            if (truncateLog)
            {
                CurrentLogIndex = entry;
                TruncateAtCurrentLogIndex();
                lastDataSnapshot = entry.DataSnapshotBefore;
            }
            return entry;
        }

        /// <summary>
        /// Redo: the entry after the current position; after the last entry an entry holding the
        /// state after all changes; null when nothing is undone.
        /// </summary>
        public AuditLogEntry GetNextDataSnapshot()
        {
            var entries = auditLogEntries;
            if (entries == null)
            {
                return null;
            }

            var index = CurrentIndex(entries);
            if (index >= entries.Count)
            {
                return null;
            }
            if (index == entries.Count - 1)
            {
                return new AuditLogEntry { Parent = target, CreatedOn = DateTime.UtcNow, DataSnapshotBefore = lastDataSnapshot };
            }
            return entries[index + 1];
        }

        /// <summary>
        /// Drops the undone entries (the current one and those after it).
        /// </summary>
        public void TruncateAtCurrentLogIndex()
        {
            var entries = auditLogEntries;
            if (entries != null)
            {
                var index = CurrentIndex(entries);
                while (entries.Count > index)
                {
                    entries.RemoveAt(entries.Count - 1);
                }
            }
            CurrentLogIndex = null;
        }

        public void OnPropertyChanged()
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(string.Empty));
        }

        /// <summary>
        /// Starts a new history for the target, from its current state, and makes this logger active.
        /// </summary>
        public void ResetLogger(object target, Func<object> getDataSnapshot)
        {
            auditLogEntries = new ObservableCollection<AuditLogEntry>();
            CurrentLogIndex = null;
            SetLoggingTarget(target, getDataSnapshot);
            lastDataSnapshot = TakeSnapshot();
            OnPropertyChanged();
        }

        /// <summary>
        /// Logs the changes of this target (keeping the history) and makes this logger active.
        /// </summary>
        public void SetLoggingTarget(object target, Func<object> getDataSnapshot)
        {
            this.target = target;
            this.getDataSnapshot = getDataSnapshot;
            WatchTarget();
            BrivaTia.Helper.PropertyChangedNotificationInterceptor.ChangeLogger = LogPropertyChange;
        }

        /// <summary>
        /// The name, user name or similar property value that identifies the target, or null for
        /// values without one (numbers, strings, objects without such a property).
        /// </summary>
        public static string GetIdentifyingPropertyValue(AuditLogPropertyChange change)
        {
            var value = change?.Target;
            if (value == null || value is string || value.GetType().IsPrimitive || value is Enum || value is IEnumerable)
            {
                return null;
            }

            foreach (var name in IdentifyingPropertyNames)
            {
                var property = FindProperty(value.GetType(), name);
                if (property != null && property.GetIndexParameters().Length == 0 && property.PropertyType == typeof(string))
                {
                    try
                    {
                        var identifier = (string)property.GetValue(value);
                        if (!string.IsNullOrEmpty(identifier))
                        {
                            return identifier;
                        }
                    }
                    catch (Exception)
                    {
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// "sampleTimeSeconds" → "Sample Time Seconds".
        /// </summary>
        public static string SplitCamelCase(string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return text;
            }
            var split = Regex.Replace(text, "(?<=[a-z0-9])(?=[A-Z])|(?<=[A-Z])(?=[A-Z][a-z])", " ");
            return char.ToUpperInvariant(split[0]) + split.Substring(1);
        }

        private int CurrentIndex(IList<AuditLogEntry> entries)
        {
            var index = CurrentLogIndex == null ? -1 : entries.IndexOf(CurrentLogIndex);
            return index < 0 ? entries.Count : index;
        }

        private object TakeSnapshot()
        {
            if (getDataSnapshot == null)
            {
                return null;
            }
            takingSnapshot = true;
            try
            {
                return getDataSnapshot();
            }
            finally
            {
                takingSnapshot = false;
            }
        }

        private void LogPropertyChange(object sender, string propertyName, object before, object after)
        {
            if (sender == null || !childrenOf.TryGetValue(sender, out var parentAttribute) || parentAttribute?.DisableChangeLoggingOnChildren == true)
            {
                return;
            }

            // Only edits are logged: properties with a public setter (a get-only or non-public
            // property, such as IsSystem or a hash, only follows other changes).
            var property = FindProperty(sender.GetType(), propertyName);
            var attribute = property?.GetCustomAttribute<AuditLoggingAttribute>(true);
            if (property?.GetSetMethod() == null || attribute?.DisableChangeLogging == true || Equals(before, after))
            {
                return;
            }

            var omit = attribute?.OmitChangedValues == true;
            AddEntry(new AuditLogEntry
            {
                Object = sender,
                PropertyName = propertyName,
                Before = omit ? null : before,
                After = omit ? null : after
            });
        }

        private void CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (!collectionOwners.TryGetValue((INotifyCollectionChanged)sender, out var owner) || BrivaTia.Helper.PropertyChangedNotificationInterceptor.ChangeLogger != (Action<object, string, object, object>)LogPropertyChange)
            {
                return;
            }

            var entry = new AuditLogEntry { Object = owner.Item1, PropertyName = owner.Item2, IsCollectionModified = true };
            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    entry.After = e.NewItems?.Cast<object>().FirstOrDefault();
                    entry.CollectionIndexBefore = entry.CollectionIndexAfter = e.NewStartingIndex;
                    break;
                case NotifyCollectionChangedAction.Remove:
                    entry.Before = e.OldItems?.Cast<object>().FirstOrDefault();
                    entry.CollectionIndexBefore = entry.CollectionIndexAfter = e.OldStartingIndex;
                    break;
                case NotifyCollectionChangedAction.Replace:
                    entry.Before = e.OldItems?.Cast<object>().FirstOrDefault();
                    entry.After = e.NewItems?.Cast<object>().FirstOrDefault();
                    entry.CollectionIndexBefore = entry.CollectionIndexAfter = e.NewStartingIndex;
                    break;
                case NotifyCollectionChangedAction.Move:
                    entry.After = e.NewItems?.Cast<object>().FirstOrDefault();
                    entry.CollectionIndexBefore = e.OldStartingIndex;
                    entry.CollectionIndexAfter = e.NewStartingIndex;
                    break;
                default:
                    entry.CollectionIndexBefore = entry.CollectionIndexAfter = -1;
                    break;
            }
            AddEntry(entry);
        }

        private void AddEntry(AuditLogEntry entry)
        {
            var entries = auditLogEntries;
            if (entries == null || takingSnapshot)
            {
                return;
            }

            // A change after an undo replaces the undone entries.
            var current = CurrentLogIndex != null && entries.Contains(CurrentLogIndex) ? CurrentLogIndex.DataSnapshotBefore : lastDataSnapshot;
            TruncateAtCurrentLogIndex();

            var identifier = GetIdentifyingPropertyValue(new AuditLogPropertyChange { Target = entry.Object });
            var typeName = SplitCamelCase(entry.Object?.GetType().Name);
            entry.Identifier = identifier == null ? typeName : $"{typeName} {identifier}";
            entry.Parent = target;
            entry.CreatedOn = DateTime.UtcNow;
            entry.DataSnapshotBefore = current;
            entries.Add(entry);

            lastDataSnapshot = TakeSnapshot();
            WatchTarget();
        }

        /// <summary>
        /// Finds the objects and collections of the target's graph whose changes are logged.
        /// </summary>
        private void WatchTarget()
        {
            foreach (var collection in collectionOwners.Keys)
            {
                collection.CollectionChanged -= CollectionChanged;
            }
            collectionOwners.Clear();
            childrenOf.Clear();
            if (target != null)
            {
                Walk(target, null, 0);
            }
        }

        private void Walk(object value, AuditLoggingAttribute parentAttribute, int depth)
        {
            if (value == null || depth > 16 || childrenOf.ContainsKey(value) || value is AuditLogger || value is AuditLogEntry)
            {
                return;
            }
            childrenOf[value] = parentAttribute;
            if (parentAttribute?.DisableChangeLoggingOnChildren == true)
            {
                return;
            }

            foreach (var property in value.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                if (!property.CanRead || property.GetIndexParameters().Length > 0 || property.PropertyType.IsValueType || property.PropertyType == typeof(string))
                {
                    continue;
                }

                object child;
                try
                {
                    child = property.GetValue(value);
                }
                catch (Exception)
                {
                    continue;
                }

                var attribute = property.GetCustomAttribute<AuditLoggingAttribute>(true);
                if (child is INotifyCollectionChanged collection && !collectionOwners.ContainsKey(collection) && attribute?.DisableChangeLogging != true && attribute?.DisableChangeLoggingOnChildren != true)
                {
                    collectionOwners[collection] = Tuple.Create(value, property.Name);
                    collection.CollectionChanged += CollectionChanged;
                }

                if (child is IEnumerable items && !(child is string))
                {
                    if (child is INotifyCollectionChanged || child is IList)
                    {
                        foreach (var item in items.Cast<object>().ToList())
                        {
                            if (IsAudited(item))
                            {
                                Walk(item, attribute, depth + 1);
                            }
                        }
                    }
                }
                else if (IsAudited(child))
                {
                    Walk(child, attribute, depth + 1);
                }
            }
        }

        private bool IsAudited(object value)
        {
            return value is INotifyPropertyChanged || (value != null && auditLoggerTypes?.Any(type => type.IsInstanceOfType(value)) == true);
        }

        private static PropertyInfo FindProperty(Type type, string name)
        {
            return name == null ? null : type.GetProperties(BindingFlags.Public | BindingFlags.Instance).FirstOrDefault(property => property.Name == name);
        }

        private sealed class ReferenceComparer : IEqualityComparer<object>
        {
            public static readonly ReferenceComparer Instance = new ReferenceComparer();

            public new bool Equals(object x, object y) => ReferenceEquals(x, y);

            public int GetHashCode(object obj) => System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(obj);
        }
    }
}
