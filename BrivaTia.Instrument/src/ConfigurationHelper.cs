using BrivaTia.Communication;
using BrivaTia.Communication.Concretes;
using BrivaTia.Communication.Extensions;
using BrivaTia.Helper;
using BrivaTia.v200;
using BrivaTia.v210.Concretes;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;

namespace BrivaTia.Instrument
{
    /// <summary>
    /// Configuration helpers of the v2 instruments: the built-in permission levels (user groups of
    /// the 2.1+ configs), and the .lscx configuration file, which holds the config as UTF-8 JSON;
    /// its validation version ("validationNew" from 2.5 on, else "validation") names the config
    /// class it is read into.
    /// </summary>
    public static class ConfigurationHelper
    {
        private const int PowerUserGroupNumber = 2;
        private const int OperatorGroupNumber = 3;

        /// <summary>
        /// Every permission granted. A held group is kept by the instrument (system type).
        /// </summary>
        public static UserGroup GetAdministratorPermissionLevel(bool hold)
        {
            return CreatePermissionLevel("Administrator", UserGroup.AdministratorUserGroupNumber, hold, path => true);
        }

        /// <summary>
        /// Every permission except the user administration and the service screen.
        /// </summary>
        public static UserGroup GetPowerUserPermissionLevel(bool hold)
        {
            return CreatePermissionLevel("Power User", PowerUserGroupNumber, hold,
                path => path != "settingScreenPermissions.users" && path != "settingScreenPermissions.service");
        }

        /// <summary>
        /// Sampling and the data screens; no settings.
        /// </summary>
        public static UserGroup GetOperatorPermissionLevel(bool hold)
        {
            return CreatePermissionLevel("Operator", OperatorGroupNumber, hold,
                path => !path.StartsWith("settingScreenPermissions") && path != "mainScreenPermissions.settingScreen"
                        && !path.Contains(".delete"));
        }

        /// <summary>
        /// True when both groups grant the same permissions (names, numbers, members and ids
        /// are not compared).
        /// </summary>
        public static bool IsPermissionEqualTo(UserGroup userGroup, UserGroup other)
        {
            if (userGroup == null || other == null)
            {
                return userGroup == other;
            }
            return JToken.DeepEquals(PermissionsOf(userGroup), PermissionsOf(other));
        }

        public static Version GetVersion(AutoDiscoveryFirmware firmware)
        {
            return firmware?.GetVersion();
        }

        /// <summary>
        /// Reads a config (JSON text, or any config object) as the config class T, e.g. to upgrade
        /// an older config: the validation moves to the key T uses and its version becomes T's.
        /// What the older model lacks is filled as a new file of T's version has it: lists it does
        /// not hold are empty, its locations are in no group (0) with no preset (0), and a config
        /// without permission levels gets the built-in levels of that version's new file.
        /// </summary>
        public static T Convert<T>(object config) where T : class, IInstrumentConfigBase
        {
            if (config == null)
            {
                return null;
            }

            var json = config is string text ? JObject.Parse(text) : JObject.FromObject(config);
            var validation = json["validationNew"] is JObject validationNew && !string.IsNullOrEmpty((string)validationNew["version"])
                ? validationNew
                : json["validation"] as JObject;
            foreach (var location in (json["locations"] as JArray)?.OfType<JObject>() ?? Enumerable.Empty<JObject>())
            {
                foreach (var key in new[] { "groups", "presets" })
                {
                    if (location[key] == null || location[key].Type == JTokenType.Null)
                    {
                        location[key] = new JArray(0);
                    }
                }
            }
            var result = json.ToObject<T>();
            if (result == null)
            {
                return null;
            }

            result.Validation = validation?.ToObject<Validation>() ?? result.Validation ?? new Validation();
            result.Validation.Version = ConfigFileVersionOf(typeof(T)) ?? result.Validation.Version;
            foreach (var property in typeof(T).GetProperties(BindingFlags.Public | BindingFlags.Instance).Where(p => p.CanWrite && typeof(IList).IsAssignableFrom(p.PropertyType)))
            {
                var list = (IList)property.GetValue(result);
                if (property.Name == "UserGroups" && !(list?.Count > 0))
                {
                    using (var newFile = new MemoryStream(InstrumentConfigExt.GenerateNewConfig("GalriNor3.lscx", result.Validation.Version)))
                    {
                        property.SetValue(result, property.GetValue(GetInstrumentConfig(newFile)));
                    }
                }
                else if (list == null)
                {
                    property.SetValue(result, Activator.CreateInstance(property.PropertyType));
                }
            }
            return result;
        }

        /// <summary>
        /// Reads an .lscx configuration file into the config class of its version; null when the
        /// version is not one of the v2 configs.
        /// </summary>
        public static object GetInstrumentConfig(Stream stream)
        {
            string text;
            using (var reader = new StreamReader(stream, Encoding.UTF8, true, 4096, true))
            {
                text = reader.ReadToEnd();
            }

            var json = JObject.Parse(text);
            var version = (string)json["validationNew"]?["version"];
            if (string.IsNullOrEmpty(version))
            {
                version = (string)json["validation"]?["version"];
            }

            var configType = ConfigTypeOf(version);
            return configType == null ? null : json.ToObject(configType);
        }

        /// <summary>
        /// Writes the config as an .lscx file (UTF-8 JSON). The work is done before the returned
        /// task, so callers may also use it without awaiting.
        /// </summary>
        public static Task SaveConfigToStream(IInstrumentConfigBase config, Stream stream)
        {
            var bytes = new UTF8Encoding(false).GetBytes(JsonConvert.SerializeObject(config));
            stream.Write(bytes, 0, bytes.Length);
            stream.Flush();
            return Task.CompletedTask;
        }

        /// <summary>
        /// Reads the configuration of the instrument of a discovery entry, over a connection of its
        /// own, and writes it as an .lscx file. A v1.01 instrument's configuration is converted to
        /// the 2.00 model, as an imported v1.01 file is, with the model of the entry.
        /// </summary>
        public static async Task SaveConfigToStream(AutoDiscoverResponse apex, Stream stream)
        {
            var instrument = await JsonInterfaces.ApexFactory.Connect(apex, persistent: false).ConfigureAwait(false);
            try
            {
                IInstrumentConfigBase config;
                if (instrument is v101.GalriNorInstrument v101Instrument)
                {
                    var converted = Convert<v200.Concretes.InstrumentConfig>(await v101Instrument.GetConfig().ConfigureAwait(false));
                    converted.Validation.Model = apex.ModelName;
                    config = converted;
                }
                else
                {
                    config = await ((IGalriNorInstrumentWithStandardConcretes)instrument).GetConfig().ConfigureAwait(false);
                }
                await SaveConfigToStream(config, stream).ConfigureAwait(false);
            }
            finally
            {
                await instrument.Close().ConfigureAwait(false);
            }
        }

        private static Type ConfigTypeOf(string configFileVersion)
        {
            switch (configFileVersion)
            {
                case Configuration.LSCxFileVersion200: return typeof(BrivaTia.v200.Concretes.InstrumentConfig);
                case Configuration.LSCxFileVersion201: return typeof(BrivaTia.v210.Concretes.InstrumentConfig);
                case Configuration.LSCxFileVersion202: return typeof(BrivaTia.v220.Concretes.InstrumentConfig);
                case Configuration.LSCxFileVersion203: return typeof(BrivaTia.v230.Concretes.InstrumentConfig);
                case Configuration.LSCxFileVersion204: return typeof(BrivaTia.v240.Concretes.InstrumentConfig);
                case Configuration.LSCxFileVersion205: return typeof(BrivaTia.v250.Concretes.InstrumentConfig);
                case Configuration.LSCxFileVersion206: return typeof(BrivaTia.v260.Concretes.InstrumentConfig);
                default: return null;
            }
        }

        private static string ConfigFileVersionOf(Type configType)
        {
            foreach (var version in new[]
                     {
                         Configuration.LSCxFileVersion200, Configuration.LSCxFileVersion201, Configuration.LSCxFileVersion202,
                         Configuration.LSCxFileVersion203, Configuration.LSCxFileVersion204, Configuration.LSCxFileVersion205,
                         Configuration.LSCxFileVersion206
                     })
            {
                if (ConfigTypeOf(version) == configType)
                {
                    return version;
                }
            }
            return null;
        }

        private static UserGroup CreatePermissionLevel(string name, int userGroupNumber, bool hold, Func<string, bool> isGranted)
        {
            var userGroup = UserGroup.CreateDefault(name, userGroupNumber, userGroupNumber, true);
            Grant(userGroup, string.Empty, isGranted);
            if (hold)
            {
                userGroup.type = "system";
            }
            return userGroup;
        }

        /// <summary>
        /// Sets every edit/execute flag that the default group holds (all false there) to whether
        /// its path (e.g. "settingScreenPermissions.users") is granted.
        /// </summary>
        private static void Grant(object permissions, string path, Func<string, bool> isGranted)
        {
            foreach (var property in permissions.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                if (property.GetIndexParameters().Length > 0 || !property.CanRead)
                {
                    continue;
                }

                var value = property.GetValue(permissions);
                var propertyPath = path.Length == 0 ? property.Name : path + "." + property.Name;
                if (value is UserGroupPermission permission)
                {
                    // A block's own "permission" entry follows the block.
                    var granted = isGranted(property.Name == "permission" ? path : propertyPath);
                    if (permission.edit != null)
                    {
                        permission.edit = granted;
                    }
                    if (permission.execute != null)
                    {
                        permission.execute = granted;
                    }
                }
                else if (value != null && property.PropertyType.Namespace == typeof(UserGroup).Namespace && property.PropertyType.IsClass)
                {
                    Grant(value, propertyPath, isGranted);
                }
            }
        }

        private static JObject PermissionsOf(UserGroup userGroup)
        {
            var json = JObject.FromObject(userGroup);
            foreach (var key in new[] { "id", "name", "userGroupNumber", "priority", "users", "adGroups", "type" })
            {
                json.Remove(key);
            }
            return json;
        }
    }
}
