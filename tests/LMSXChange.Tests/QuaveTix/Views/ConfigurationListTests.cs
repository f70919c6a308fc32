using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;
using BrivaTia.Communication;
using BrivaTia.Communication.Concretes;
using BrivaTia.Instrument;
using BrivaTia.Instrument.JsonInterfaces;
using BrivaTia.v200;
using Database.Model;
using GalriNorInstrumentStandIn;
using Microsoft.EntityFrameworkCore;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using QuaveTix.Helpers;
using QuaveTix.ViewModels.ConfigFiles;
using QuaveTix.ViewModels.Users;
using Xunit;
using V101 = BrivaTia.v101.Concretes;
using V200Config = BrivaTia.v200.Concretes.InstrumentConfig;
using V260Config = BrivaTia.v260.Concretes.InstrumentConfig;

namespace LMSXChange.Tests.QuaveTix.Views
{
    /// <summary>
    /// The Configuration tab's handlers (ConfigManagerHomePageControl, GalriNorConfigList): their
    /// non-WPF calls in the handlers' order, on the test database and the stand-in instrument.
    /// </summary>
    [Collection("LMSXChange.db")]
    public class ConfigurationListTests
    {
        private static ConfigDbContext MigratedContext()
        {
            Directory.CreateDirectory(ConfigDbContext.AppDataPath);
            var db = new ConfigDbContext();
            db.Database.Migrate();
            return db;
        }

        private static GalriNorConfigFileViewModel Open(IInstrumentConfigBase config)
        {
            var stream = new MemoryStream();
            ConfigurationHelper.SaveConfigToStream(config, stream);
            var viewModel = new GalriNorConfigFileViewModel(new ConfigurationFile { Name = "Imported", Type = ConfigurationFileType.Personal, FileContent = stream.ToArray() });
            Assert.True(viewModel.IsInitiated);
            return viewModel;
        }

        // OnImportConfigFiles with a v1.01 .json export.
        [Fact]
        public void V101ExportImportsAsAFileThatOpens()
        {
            var export = JsonConvert.SerializeObject(new V101.InstrumentConfig
            {
                Rooms = new List<V101.Room> { new V101.Room { Name = "Room A", RoomNumber = 1, Type = "userGenerated" } },
                Locations = new List<V101.Location> { new V101.Location { name = "Fill line", locationNumber = 1, roomNumber = 1, type = "userGenerated" } },
                Recipes = new List<V101.Recipe> { new V101.Recipe { name = "Plan 1", recipeNumber = 1, locations = new List<int> { 1 }, type = "userGenerated" } },
                Users = new List<V101.User> { new V101.User { username = "operator", level = 3, type = "userGenerated" } },
                Settings = new V101.InstrumentSettings { instrumentName = "Cleanroom 5" },
                Validation = new Validation { Version = "1.01", Model = "GalriNor Z3" }
            });

            var viewModel = Open(ConfigurationHelper.Convert<V200Config>(export));

            Assert.Equal("2.00", viewModel.Validation.Version);
            Assert.Same(viewModel.NoGroup, viewModel.Locations.Items.Single(l => l.Name == "Fill line").Group);
            Assert.Equal("Plan 1", viewModel.Recipes.Single().Recipe.name);
            Assert.Empty(viewModel.Presets);
        }

        // UpgradeButton_OnClick: a 2.00 file converted to 2.6, then a user added at a built-in level.
        [Fact]
        public void UpgradedFileHasTheBuiltInLevelsAndTakesAUser()
        {
            var v200 = new GalriNorConfigFileViewModel(new ConfigurationFile { Name = "Line 1", Type = ConfigurationFileType.LscxConfig, FileContent = InstrumentConfigExt.GenerateNewConfig("GalriNor3.lscx", "2.00") });

            var upgraded = Open(ConfigurationHelper.Convert<V260Config>(v200.GetConfig()));
            upgraded.CreateUser(new UserViewModelV210(new BrivaTia.v210.Concretes.User { userNumber = 1, username = "operator1", accountType = "local", userGroup = new ObservableCollection<int> { 3 } }, upgraded));

            Assert.Equal("2.6", upgraded.Validation.Version);
            Assert.Equal(new[] { "Administrator", "Default", "Power User", "Operator" }, upgraded.UserGroups.Select(level => level.UserGroup.name));
            Assert.Contains(1, upgraded.UserGroups.Single(level => level.UserGroup.name == "Operator").UserGroup.users);
        }

        // CreateNewConfig, then the connectivity page's edits (AD domain, share folders) and the
        // editor's save (SaveData, the first step of SaveChanges).
        [Fact]
        public async Task NewFilesConnectivitySettingsAreSetAndSaved()
        {
            var file = new ConfigurationFile { Name = "New " + System.Guid.NewGuid().ToString("N"), Type = ConfigurationFileType.LscxConfig, FileContent = InstrumentConfigExt.GenerateNewConfig("GalriNor50.lscx", "2.6") };
            using (var db = MigratedContext())
            {
                db.ConfigurationFiles.Add(file);
                db.SaveChanges();
            }
            var viewModel = new GalriNorConfigFileViewModel(file);

            viewModel.Settings.protocolParam.adConfig.baseDN = "corp.local";
            viewModel.Settings.protocolParam.cifsConfig.tier1 = "Model";
            Assert.True(await (Task<bool>)typeof(GalriNorConfigFileViewModel).GetMethod("SaveData", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(viewModel, null));

            using (var db = new ConfigDbContext())
            {
                var saved = new GalriNorConfigFileViewModel(db.ConfigurationFiles.Single(f => f.ConfigurationFileId == file.ConfigurationFileId));
                Assert.Equal("corp.local", saved.Settings.protocolParam.adConfig.baseDN);
                Assert.Equal("Model", saved.Settings.protocolParam.cifsConfig.tier1);
                Assert.Equal(".", saved.Settings.displayParam.decimalMark);
            }
        }

        // OnSaveConfigFiles of a v1.01 instrument (firmware below 2.0): SaveInstrumentConfig.
        [Fact]
        public async Task V101InstrumentsConfigurationDownloadsIntoAFileThatOpens()
        {
            var state = InstrumentServer.NewState("Cleanroom 6", "GalriNor 3016", "20466", "1.9.2");
            state["room"] = new JArray();
            state["location"] = new JArray(new JObject { ["name"] = "Fill line", ["locationNumber"] = 1, ["type"] = "userGenerated" });
            state["recipe"] = new JArray();
            state["user"] = new JArray();
            using (var server = new InstrumentServer(0, state))
            {
                server.Start();
                var stream = new MemoryStream();
                await ConfigurationHelper.SaveConfigToStream(new AutoDiscoverResponse { DeviceIp = "127.0.0.1", Port = server.Port.ToString(), ModelName = "GalriNor 3016" }, stream);

                var viewModel = new GalriNorConfigFileViewModel(new ConfigurationFile { Name = "Cleanroom 6", Type = ConfigurationFileType.LscxConfig, FileContent = stream.ToArray() });

                Assert.True(viewModel.IsInitiated);
                Assert.Equal("GalriNor 3016", viewModel.Validation.Model);
                Assert.Equal("Fill line", viewModel.Locations.Items.Single().Name);
            }
        }

        // Download (OnSaveConfigFiles), edit, upload (ApexUploadConfigControl.LoadConfigFile) to a 2.6
        // instrument, then the operator's login (GalriNorLoginWindow).
        [Fact]
        public async Task OperatorLogsInWithItsLevelAfterADownloadEditUploadRoundTrip()
        {
            var newFile = JObject.Parse(Encoding.UTF8.GetString(InstrumentConfigExt.GenerateNewConfig("GalriNor3.lscx", "2.6")));
            var state = InstrumentServer.NewState("Cleanroom 7", "GalriNor 3016", "20467", "2.6.0");
            foreach (var list in newFile.Properties().Where(p => p.Value is JArray))
                state[list.Name.TrimEnd('s')] = list.Value;
            state["instrumentConfig"] = new JObject { ["validationNew"] = newFile["validationNew"] };
            var operatorUser = new BrivaTia.v210.Concretes.User { userNumber = 1, username = "operator", accountType = "local", type = "userGenerated", userGroup = new ObservableCollection<int> { 3 } };
            BrivaTia.v210.GalriNorPasswords.SetPassword(operatorUser, "Secret7!", true);
            state["user"] = new JArray(JObject.FromObject(operatorUser));
            using (var server = new InstrumentServer(0, state))
            {
                server.Start();
                var apex = new AutoDiscoverResponse { DeviceIp = "127.0.0.1", Port = server.Port.ToString() };
                var stream = new MemoryStream();
                await ConfigurationHelper.SaveConfigToStream(apex, stream);
                var viewModel = new GalriNorConfigFileViewModel(new ConfigurationFile { Name = "Cleanroom 7", Type = ConfigurationFileType.LscxConfig, FileContent = stream.ToArray() });
                viewModel.CreateLocation("Fill line");

                var instrument = (IGalriNorInstrumentWithStandardConcretes)await ApexFactory.Connect(apex);
                var config = viewModel.GetConfig();
                config.Settings = viewModel.Settings;
                config = config.Clone();
                BrivaTia.v260.GalriNorInstrument.CleanConfig((V260Config)config);
                Assert.True((await instrument.UpdateConfig(config)).pass);
                var (result, level) = await GalriNorPermissionLevelHelper.LoginAndGetPermissionLevel(instrument, "operator", "Secret7!");
                await instrument.Close(true, true);

                Assert.Equal(GalriNorLoginResult.Success, result);
                Assert.Equal("Operator", level?.name);
                Assert.Equal("Fill line", (string)server.State["location"].Single()["name"]);
            }
        }
    }
}
