using System.Linq;
using BrivaTia.Instrument;
using Database.Model;
using QuaveTix.ViewModels.ConfigFiles;
using QuaveTix.ViewModels.Users;
using Xunit;

namespace LMSXChange.Tests.QuaveTix.ViewModels
{
    /// <summary>
    /// A stored .lscx configuration opened as the configuration list opens it
    /// (new GalriNorConfigFileViewModel(configurationFile)), then edited through the calls its
    /// panels make. Members that read WPF resources (name validators, DeleteLocation's refusals,
    /// the permission-level setter's dialog) are not reached.
    /// </summary>
    public class ConfigFileViewModelTests
    {
        private static GalriNorConfigFileViewModel Open(string template, string version)
        {
            var file = new ConfigurationFile
            {
                Name = "Test configuration",
                Type = ConfigurationFileType.LscxConfig,
                FileContent = InstrumentConfigExt.GenerateNewConfig(template, version)
            };
            var viewModel = new GalriNorConfigFileViewModel(file);
            Assert.True(viewModel.IsInitiated);
            Assert.False(viewModel.UnsavedChanges);
            return viewModel;
        }

        // Locations panel + group settings panel: a new location starts in no group and is offered
        // to groups; moved into a group it leaves that list and is stored with the group's number;
        // deleting the group puts its locations back.
        [Fact]
        public void LocationsMoveBetweenGroupsAndReturnWhenTheirGroupIsDeleted()
        {
            var viewModel = Open("GalriNor3.lscx", "2.01");
            var group = viewModel.CreateGroup();
            var first = viewModel.CreateLocation();
            var second = viewModel.CreateLocation();
            Assert.Equal(2, viewModel.Locations.Count);
            Assert.Equal(first.LocationNumber + 1, second.LocationNumber);
            Assert.Equal(new[] { first, second }, viewModel.Locations.GetLocationsWithoutGroup());

            first.Group = group;
            Assert.Same(second, viewModel.Locations.GetLocationsWithoutGroup().Single());
            Assert.Equal(new[] { group.GroupNumber }, first.Location.groups);
            Assert.Contains(first.LocationNumber, group.Group.Locations);

            viewModel.DeleteGroup(group);
            Assert.Equal(new[] { first, second }, viewModel.Locations.GetLocationsWithoutGroup());
            Assert.Equal(new[] { 0 }, first.Location.groups);
            Assert.Equal(viewModel.Locations.Items.Select(l => l.Location), viewModel.Locations.GetLocations());
        }

        // Users panel (2.01 on): a user joins the permission level it is created with and gets its
        // password hashed; deleting a lower level renumbers the levels above and their users.
        [Fact]
        public void UsersKeepTheirPermissionLevelWhenALowerLevelIsDeleted()
        {
            var viewModel = Open("GalriNor3.lscx", "2.01");
            var lower = viewModel.CreateUserGroup();
            var level = viewModel.CreateUserGroup();
            var levelNumber = level.UserGroup.userGroupNumber;

            var user = new UserViewModelV210(new BrivaTia.v210.Concretes.User { userNumber = 7, username = "operator7", accountType = "local", userGroup = new System.Collections.ObjectModel.ObservableCollection<int> { levelNumber } }, viewModel);
            viewModel.CreateUser(user);
            Assert.Contains(7, level.UserGroup.users);
            Assert.True(user.SetPassword("Secret7!", true));
            Assert.Equal(BrivaTia.v200.GalriNorPasswords.CreateHash("Secret7!", user.User.salt), user.User.password);

            viewModel.DeleteUserGroup(lower);
            Assert.DoesNotContain(lower, viewModel.UserGroups);
            Assert.Equal(levelNumber - 1, level.UserGroup.userGroupNumber);
            Assert.Equal(levelNumber - 1, user.UserGroup);
            Assert.Contains(7, level.UserGroup.users);
        }

        // Data tag panel (2.02 on): new tags get the next free name and a print entry; a rename
        // follows into the print options and is refused for a name another tag has; delete drops it.
        [Fact]
        public void DataTagsAreNamedRenamedAndRemovedWithTheirPrintEntries()
        {
            var viewModel = Open("GalriNor3.lscx", "2.02");
            var printDataTags = ((BrivaTia.v200.Concretes.InstrumentSettingsOutputParam)viewModel.Settings.outputParam).printOptions.printDataTags;
            var first = viewModel.CreateDataTag();
            var second = viewModel.CreateDataTag();
            Assert.Equal("Data Tag 1", first.Name);
            Assert.Equal("Data Tag 2", second.Name);

            first.Name = "Batch";
            second.Name = "Batch";
            Assert.Equal("Data Tag 2", second.Name);
            Assert.Equal(new[] { "Batch", "Data Tag 2" }, printDataTags.Select(tag => tag.name));

            viewModel.DeleteDataTag(first);
            Assert.Equal(new[] { "Data Tag 2" }, viewModel.DataTags.Select(tag => tag.Name));
            Assert.Equal(new[] { "Data Tag 2" }, printDataTags.Select(tag => tag.name));
        }
    }
}
