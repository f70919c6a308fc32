using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using global::BrivaTia.v200.Concretes;
using Newtonsoft.Json;
using Xunit;
using UserGroup = global::BrivaTia.v210.Concretes.UserGroup;
using V210User = global::BrivaTia.v210.Concretes.User;

namespace LMSXChange.Tests.InstrumentVersions
{
    /// <summary>
    /// The change history of the configuration editors: every setter goes through
    /// PropertyChangedNotificationInterceptor, which raises PropertyChanged and feeds the active
    /// AuditLogger; undo and redo hand back the snapshots around each change.
    /// </summary>
    public class AuditLoggerTests
    {
        private class Editor
        {
            public UserGroup Group { get; set; } = UserGroup.CreateDefault("Operators", 5, 5, true);

            public ObservableCollection<V210User> Users { get; set; } = new ObservableCollection<V210User>();

            public ManualPreset Preset { get; set; } = new ManualPreset();

            public string Snapshot() => JsonConvert.SerializeObject(Group);
        }

        [Fact]
        public void ChangeIsRaisedLoggedAndUndoneAndRedone()
        {
            var editor = new Editor();
            var logger = new AuditLogger(editor, editor.Snapshot);
            var raised = new List<string>();
            editor.Group.PropertyChanged += (sender, e) => raised.Add(e.PropertyName);

            editor.Group.name = "Line operators";

            Assert.Equal(new[] { "name" }, raised);
            var entry = Assert.Single(logger.AuditLogEntries);
            Assert.Equal("name", entry.PropertyName);
            Assert.Equal("Operators", entry.Before);
            Assert.Equal("Line operators", entry.After);
            Assert.Contains("Line operators", entry.Identifier);

            var undo = logger.GetPreviousDataSnapshot(false);
            logger.CurrentLogIndex = undo;
            var redo = logger.GetNextDataSnapshot();

            Assert.Same(entry, undo);
            Assert.Equal("Operators", JsonConvert.DeserializeObject<UserGroup>((string)undo.DataSnapshotBefore).name);
            Assert.Equal("Line operators", JsonConvert.DeserializeObject<UserGroup>((string)redo.DataSnapshotBefore).name);
            Assert.Null(logger.GetPreviousDataSnapshot(false));
        }

        [Fact]
        public void ChangeAfterUndoDropsTheUndoneEntries()
        {
            var editor = new Editor();
            var logger = new AuditLogger(editor, editor.Snapshot);
            editor.Group.name = "A";
            editor.Group.name = "B";

            logger.CurrentLogIndex = logger.GetPreviousDataSnapshot(false);
            editor.Group.priority = 9;

            Assert.Equal(new[] { "name", "priority" }, logger.AuditLogEntries.Select(e => e.PropertyName));
            Assert.Equal("\"A\"", JsonConvert.SerializeObject(JsonConvert.DeserializeObject<UserGroup>((string)logger.AuditLogEntries[1].DataSnapshotBefore).name));
            Assert.Null(logger.GetNextDataSnapshot());
        }

        [Fact]
        public void AttributesAndCollectionsDecideWhatIsLogged()
        {
            var editor = new Editor();
            var user = new V210User { username = "ann" };
            editor.Users.Add(user);
            var logger = new AuditLogger(editor, editor.Snapshot);
            var entries = logger.AuditLogEntries;

            user.password = "hash";
            editor.Preset.sampleParam = new SampleParam();
            editor.Group.userGroupNumber = UserGroup.UnassignedUserGroupNumber;
            editor.Users.Add(new V210User { username = "bob" });
            logger.AuditLogEntries = null;
            editor.Group.name = "not logged while detached";

            Assert.Equal(new[] { "password", "userGroupNumber", "Users" }, entries.Select(e => e.PropertyName));
            Assert.Null(entries[0].Before);
            Assert.Null(entries[0].After);
            Assert.True(entries[2].IsCollectionModified);
            Assert.Equal("bob", ((V210User)entries[2].After).username);
            Assert.Equal(1, entries[2].CollectionIndexAfter);
        }
    }
}
