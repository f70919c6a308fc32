using System.Collections.ObjectModel;
using System.IO;
using global::BrivaTia.Communication;
using global::BrivaTia.Instrument;
using Xunit;
using V200Config = global::BrivaTia.v200.Concretes.InstrumentConfig;
using V210User = global::BrivaTia.v210.Concretes.User;
using V260Config = global::BrivaTia.v260.Concretes.InstrumentConfig;

namespace LMSXChange.Tests.InstrumentVersions
{
    /// <summary>
    /// Configuration files (.lscx) as the configuration manager stores, upgrades and reopens them,
    /// the built-in permission levels of a login, and the user passwords.
    /// </summary>
    public class ConfigurationTests
    {
        [Fact]
        public void SavedConfigReopensAsItsVersionAndUpgrades()
        {
            var v200 = new V200Config
            {
                ConfigName = "Line 1",
                Validation = new Validation { Version = "2.00", Model = "GalriNor3", ChannelLabels = new ObservableCollection<string> { "0.5" } }
            };

            var stream = new MemoryStream();
            ConfigurationHelper.SaveConfigToStream(v200, stream);
            stream.Position = 0;
            var reopened = ConfigurationHelper.GetInstrumentConfig(stream);
            var upgraded = ConfigurationHelper.Convert<V260Config>(v200);
            var upgradedStream = new MemoryStream();
            ConfigurationHelper.SaveConfigToStream(upgraded, upgradedStream);
            upgradedStream.Position = 0;

            Assert.Equal("Line 1", Assert.IsType<V200Config>(reopened).ConfigName);
            Assert.Equal("2.6", upgraded.Validation.Version);
            Assert.Equal("GalriNor3", upgraded.Validation.Model);
            Assert.IsType<V260Config>(ConfigurationHelper.GetInstrumentConfig(upgradedStream));
        }

        [Fact]
        public void NewConfigFromTemplateOpensAsTheChosenVersionAndModel()
        {
            foreach (var version in new[] { "2.00", "2.01", "2.02", "2.03", "2.4", "2.5", "2.6" })
            {
                var bytes = InstrumentConfigExt.GenerateNewConfig("GalriNor50 with Examples.lscx", version);

                var config = (global::BrivaTia.v200.IInstrumentConfigWithName)ConfigurationHelper.GetInstrumentConfig(new MemoryStream(bytes));

                Assert.Equal(version, config.Validation.Version);
                Assert.Equal(ApexConfigType.GalriNor50Standard, config.GetConfigType());
                Assert.NotNull(config.Settings);
                if (version == "2.6")
                    Assert.IsType<global::BrivaTia.v260.Concretes.SamplingParam>(((global::BrivaTia.v260.Concretes.InstrumentSettings)config.Settings).samplingParam);
            }
        }

        [Fact]
        public void PermissionLevelsDifferInWhatTheyGrant()
        {
            var administrator = ConfigurationHelper.GetAdministratorPermissionLevel(true);
            var powerUser = ConfigurationHelper.GetPowerUserPermissionLevel(true);
            var operatorLevel = ConfigurationHelper.GetOperatorPermissionLevel(true);

            Assert.True(administrator.settingScreenPermissions.users.edit);
            Assert.False(powerUser.settingScreenPermissions.users.edit);
            Assert.True(powerUser.settingScreenPermissions.instrument.time.edit);
            Assert.False(operatorLevel.settingScreenPermissions.instrument.time.edit);
            Assert.True(operatorLevel.mainScreenPermissions.startStop.execute);
            Assert.True(ConfigurationHelper.IsPermissionEqualTo(operatorLevel, ConfigurationHelper.GetOperatorPermissionLevel(false)));
            Assert.False(ConfigurationHelper.IsPermissionEqualTo(operatorLevel, powerUser));
        }

        [Fact]
        public void PasswordIsCheckedAgainstItsSaltedHash()
        {
            var user = new V210User { username = "ann" };

            global::BrivaTia.v210.GalriNorPasswords.SetPassword(user, "secret", true);
            var salt = user.salt;
            global::BrivaTia.v210.GalriNorPasswords.SetPassword(user, "secret", false);

            Assert.Equal(salt, user.salt);
            Assert.NotEqual("secret", user.password);
            Assert.True(global::BrivaTia.v210.GalriNorPasswords.CheckPassword("secret", user.password, user.salt));
            Assert.False(global::BrivaTia.v200.GalriNorPasswords.CheckPassword("Secret", user.password, user.salt));
        }
    }
}
