/*
 * Decides which permission level (a UserGroup) a user gets, either by logging in to a connected
 * GalriNor instrument or by checking credentials against a loaded config file. The async overload
 * picks a branch from the instrument's runtime type and checks that the instrument reports an idle
 * status. It then logs in and maps the returned group number or user level to a UserGroup, reading
 * the instrument config for group numbers other than 0 and 1. The synchronous overload picks a
 * branch from the config file's version string and checks a local salted password, Active
 * Directory credentials or Active Directory group membership before mapping the user to a group.
 * Both overloads are independent and keep no state; failures come back as a result code with a
 * null group, or as a plain null, and unsupported instruments or versions throw
 * NotSupportedException.
 */
using System;
using System.Collections.Generic;
using System.DirectoryServices.AccountManagement;
using System.Linq;
using System.Threading.Tasks;
using BrivaTia.Communication;
using BrivaTia.Communication.Concretes;
using BrivaTia.Instrument;
using BrivaTia.v200;
using BrivaTia.v210;
using BrivaTia.v210.Concretes;
using QuaveTix.Authentication;
using QuaveTix.ViewModels.ConfigFiles;
using QuaveTix.ViewModels.Users;
using Serilog;
using V200GalriNorInstrument = BrivaTia.v200.GalriNorInstrument;
using V200Concretes = BrivaTia.v200.Concretes;
using V210GalriNorInstrument = BrivaTia.v210.GalriNorInstrument;
using V210Concretes = BrivaTia.v210.Concretes;
using V220GalriNorInstrument = BrivaTia.v220.GalriNorInstrument;
using V220Concretes = BrivaTia.v220.Concretes;
using V230GalriNorInstrument = BrivaTia.v230.GalriNorInstrument;
using V230Concretes = BrivaTia.v230.Concretes;
using V240GalriNorInstrument = BrivaTia.v240.GalriNorInstrument;
using V240Concretes = BrivaTia.v240.Concretes;
using V250GalriNorInstrument = BrivaTia.v250.GalriNorInstrument;
using V250Concretes = BrivaTia.v250.Concretes;
using V260GalriNorInstrument = BrivaTia.v260.GalriNorInstrument;
using V260Concretes = BrivaTia.v260.Concretes;
using LoginStatus = BrivaTia.v210.Concretes.LoginStatus;

namespace QuaveTix.Helpers
{
    /// <summary>
    /// Has no fields; every value a call uses comes from its arguments or from the calls it makes.
    /// </summary>
    public static class GalriNorPermissionLevelHelper
    {
        /// <summary>
        /// Login to instrument and retrieves the <see cref="UserGroup"/> of the user.
        /// Returns a null <see cref="UserGroup"/> when instrument cannot be logged in to (for example username or password incorrect).
        /// </summary>
        public static async Task<(GalriNorLoginResult, UserGroup userGroup)> LoginAndGetPermissionLevel(IGalriNorInstrumentBase instrument, string username,
            string clearTextPassword)
        {
            // Type tests run from v260 down to v200 and the first match wins, so if one of these
            // instrument types derives from another, this order decides which branch handles it.
            if (instrument is V260GalriNorInstrument v260Instrument)
            {
                // The status is read before Login, so an instrument that is not idle is rejected
                // without sending credentials. Exceptions from GetInstrumentInfo are outside the
                // try below and reach the caller.
                AutoDiscoverResponse autoDiscoverResponse = await v260Instrument.GetInstrumentInfo().ConfigureAwait(true);

                // A null info response is reported as a configuration problem, not as a connection
                // failure.
                if (autoDiscoverResponse == null)
                {
                    return (GalriNorLoginResult.ConfigurationError, null);
                }

                // ToUpper makes the comparison case-insensitive, so "Idle" and "idle" both pass;
                // any other status stops here with InstrumentNotIdle.
                if (autoDiscoverResponse.CurrentStatus.RunningStatus.ToUpper() != "IDLE")
                {
                    return (GalriNorLoginResult.InstrumentNotIdle, null);
                }
                
                User user;

                // Only Login and the checks on its result are guarded, so any exception raised
                // there is reported as ConnectionError.
                try
                {
                    LoginStatus loginStatus = await v260Instrument.Login(username, clearTextPassword).ConfigureAwait(true);

                    // A true success flag and a non-null first group entry are both required; a
                    // null status, null user or null group array all map to
                    // IncorrectUsernameOrPassword. An empty group array makes the index throw,
                    // which the catch turns into ConnectionError.
                    if (loginStatus?.success != true || loginStatus.user?.userGroup?[0] == null)
                    {
                        Log.Warning($"Login failed for username '{username}', login status success: {loginStatus?.success}");
                        return (GalriNorLoginResult.IncorrectUsernameOrPassword, null);
                    }

                    user = loginStatus.user;
                }
                catch (Exception e)
                {
                    Log.Error(e, $"Login failed, exception while attempting to log in with username: {username}");
                    return (GalriNorLoginResult.ConnectionError, null);
                }

                // The config comes back as object and must be this version's InstrumentConfig;
                // anything else, null included, gives ConfigurationError. Exceptions from
                // GetConfig are not caught here.
                object instrumentConfig = await v260Instrument.GetConfig().ConfigureAwait(true);

                // This check comes before the group switch, so a missing or wrongly typed config
                // blocks even group 0 and group 1 users.
                if (!(instrumentConfig is V260Concretes.InstrumentConfig instrumentConfigV260))
                {
                    Log.Error($"Login failed, couldn't get instrument configuration while attempting to log in with username: {username}");
                    return (GalriNorLoginResult.ConfigurationError, null);
                }


                // Only the first group entry is used. 0 gives the built-in administrator level and
                // 1 gives a default group created with hold set. Any other number is looked up by
                // userGroupNumber in the instrument config, so a user in group 5 gets the config
                // group numbered 5. If nothing matches or UserGroups is null, the result is
                // Success with a null group.
                switch (user.userGroup[0])
                {
                    case 0:
                        return (GalriNorLoginResult.Success, BrivaTia.Instrument.ConfigurationHelper.GetAdministratorPermissionLevel(true));
                    case 1:
                        return (GalriNorLoginResult.Success, UserGroup.CreateDefault("Default", hold: true));
                    default:
                        return (GalriNorLoginResult.Success, instrumentConfigV260.UserGroups?.FirstOrDefault(ug => ug.userGroupNumber == user.userGroup[0]));
                }
            }

            // Same sequence as the v260 branch, using the v250 InstrumentConfig type for the group
            // lookup.
            if (instrument is V250GalriNorInstrument v250Instrument)
            {
                AutoDiscoverResponse autoDiscoverResponse = await v250Instrument.GetInstrumentInfo().ConfigureAwait(true);

                if (autoDiscoverResponse == null)
                {
                    return (GalriNorLoginResult.ConfigurationError, null);
                }

                if (autoDiscoverResponse.CurrentStatus.RunningStatus.ToUpper() != "IDLE")
                {
                    return (GalriNorLoginResult.InstrumentNotIdle, null);
                }
                
                User user;

                try
                {
                    LoginStatus loginStatus = await v250Instrument.Login(username, clearTextPassword).ConfigureAwait(true);

                    if (loginStatus?.success != true || loginStatus.user?.userGroup?[0] == null)
                    {
                        Log.Warning($"Login failed for username '{username}', login status success: {loginStatus?.success}");
                        return (GalriNorLoginResult.IncorrectUsernameOrPassword, null);
                    }

                    user = loginStatus.user;
                }
                catch (Exception e)
                {
                    Log.Error(e, $"Login failed, exception while attempting to log in with username: {username}");
                    return (GalriNorLoginResult.ConnectionError, null);
                }

                object instrumentConfig = await v250Instrument.GetConfig().ConfigureAwait(true);

                if (!(instrumentConfig is V250Concretes.InstrumentConfig instrumentConfigV250))
                {
                    Log.Error($"Login failed, couldn't get instrument configuration while attempting to log in with username: {username}");
                    return (GalriNorLoginResult.ConfigurationError, null);
                }


                switch (user.userGroup[0])
                {
                    case 0:
                        return (GalriNorLoginResult.Success, BrivaTia.Instrument.ConfigurationHelper.GetAdministratorPermissionLevel(true));
                    case 1:
                        return (GalriNorLoginResult.Success, UserGroup.CreateDefault("Default", hold: true));
                    default:
                        return (GalriNorLoginResult.Success, instrumentConfigV250.UserGroups?.FirstOrDefault(ug => ug.userGroupNumber == user.userGroup[0]));
                }
            }

            // Same sequence again, using the v240 InstrumentConfig type.
            if (instrument is V240GalriNorInstrument v240Instrument)
            {
                AutoDiscoverResponse autoDiscoverResponse = await v240Instrument.GetInstrumentInfo().ConfigureAwait(true);

                if (autoDiscoverResponse == null)
                {
                    return (GalriNorLoginResult.ConfigurationError, null);
                }

                if (autoDiscoverResponse.CurrentStatus.RunningStatus.ToUpper() != "IDLE")
                {
                    return (GalriNorLoginResult.InstrumentNotIdle, null);
                }
                
                User user;

                try
                {
                    LoginStatus loginStatus = await v240Instrument.Login(username, clearTextPassword).ConfigureAwait(true);

                    if (loginStatus?.success != true || loginStatus.user?.userGroup?[0] == null)
                    {
                        Log.Warning($"Login failed for username '{username}', login status success: {loginStatus?.success}");
                        return (GalriNorLoginResult.IncorrectUsernameOrPassword, null);
                    }

                    user = loginStatus.user;
                }
                catch (Exception e)
                {
                    Log.Error(e, $"Login failed, exception while attempting to log in with username: {username}");
                    return (GalriNorLoginResult.ConnectionError, null);
                }

                object instrumentConfig = await v240Instrument.GetConfig().ConfigureAwait(true);

                if (!(instrumentConfig is V240Concretes.InstrumentConfig instrumentConfigV240))
                {
                    Log.Error($"Login failed, couldn't get instrument configuration while attempting to log in with username: {username}");
                    return (GalriNorLoginResult.ConfigurationError, null);
                }


                switch (user.userGroup[0])
                {
                    case 0:
                        return (GalriNorLoginResult.Success, BrivaTia.Instrument.ConfigurationHelper.GetAdministratorPermissionLevel(true));
                    case 1:
                        return (GalriNorLoginResult.Success, UserGroup.CreateDefault("Default", hold: true));
                    default:
                        return (GalriNorLoginResult.Success, instrumentConfigV240.UserGroups?.FirstOrDefault(ug => ug.userGroupNumber == user.userGroup[0]));
                }
            }

            // Same sequence again, using the v230 InstrumentConfig type.
            if (instrument is V230GalriNorInstrument v230Instrument)
            {
                AutoDiscoverResponse autoDiscoverResponse = await v230Instrument.GetInstrumentInfo().ConfigureAwait(true);

                if (autoDiscoverResponse == null)
                {
                    return (GalriNorLoginResult.ConfigurationError, null);
                }

                if (autoDiscoverResponse.CurrentStatus.RunningStatus.ToUpper() != "IDLE")
                {
                    return (GalriNorLoginResult.InstrumentNotIdle, null);
                }
                
                User user;

                try
                {
                    LoginStatus loginStatus = await v230Instrument.Login(username, clearTextPassword).ConfigureAwait(true);

                    if (loginStatus?.success != true || loginStatus.user?.userGroup?[0] == null)
                    {
                        Log.Warning($"Login failed for username '{username}', login status success: {loginStatus?.success}");
                        return (GalriNorLoginResult.IncorrectUsernameOrPassword, null);
                    }

                    user = loginStatus.user;
                }
                catch (Exception e)
                {
                    Log.Error(e, $"Login failed, exception while attempting to log in with username: {username}");
                    return (GalriNorLoginResult.ConnectionError, null);
                }

                object instrumentConfig = await v230Instrument.GetConfig().ConfigureAwait(true);

                if (!(instrumentConfig is V230Concretes.InstrumentConfig instrumentConfigV230))
                {
                    Log.Error($"Login failed, couldn't get instrument configuration while attempting to log in with username: {username}");
                    return (GalriNorLoginResult.ConfigurationError, null);
                }
                

                switch (user.userGroup[0])
                {
                    case 0:
                        return (GalriNorLoginResult.Success, BrivaTia.Instrument.ConfigurationHelper.GetAdministratorPermissionLevel(true));
                    case 1:
                        return (GalriNorLoginResult.Success, UserGroup.CreateDefault("Default", hold: true));
                    default:
                        return (GalriNorLoginResult.Success, instrumentConfigV230.UserGroups?.FirstOrDefault(ug => ug.userGroupNumber == user.userGroup[0]));
                }
            }

            // Same sequence again, using the v220 InstrumentConfig type.
            if (instrument is V220GalriNorInstrument v220Instrument)
            {
                AutoDiscoverResponse autoDiscoverResponse = await v220Instrument.GetInstrumentInfo().ConfigureAwait(true);

                if (autoDiscoverResponse == null)
                {
                    return (GalriNorLoginResult.ConfigurationError, null);
                }

                if (autoDiscoverResponse.CurrentStatus.RunningStatus.ToUpper() != "IDLE")
                {
                    return (GalriNorLoginResult.InstrumentNotIdle, null);
                }
                
                User user;

                try
                {
                    LoginStatus loginStatus = await v220Instrument.Login(username, clearTextPassword).ConfigureAwait(true);

                    if (loginStatus?.success != true || loginStatus.user?.userGroup?[0] == null)
                    {
                        Log.Warning($"Login failed for username '{username}', login status success: {loginStatus?.success}");
                        return (GalriNorLoginResult.IncorrectUsernameOrPassword, null);
                    }

                    user = loginStatus.user;
                }
                catch (Exception e)
                {
                    Log.Error(e, $"Login failed, exception while attempting to log in with username: {username}");
                    return (GalriNorLoginResult.ConnectionError, null);
                }

                object instrumentConfig = await v220Instrument.GetConfig().ConfigureAwait(true);

                if (!(instrumentConfig is V220Concretes.InstrumentConfig instrumentConfigV220))
                {
                    Log.Error($"Login failed, couldn't get instrument configuration while attempting to log in with username: {username}");
                    return (GalriNorLoginResult.ConfigurationError, null);
                }


                switch (user.userGroup[0])
                {
                    case 0:
                        return (GalriNorLoginResult.Success, BrivaTia.Instrument.ConfigurationHelper.GetAdministratorPermissionLevel(true));
                    case 1:
                        return (GalriNorLoginResult.Success, UserGroup.CreateDefault("Default", hold: true));
                    default:
                        return (GalriNorLoginResult.Success, instrumentConfigV220.UserGroups?.FirstOrDefault(ug => ug.userGroupNumber == user.userGroup[0]));
                }
            }

            // Same sequence again, using the v210 InstrumentConfig type.
            if (instrument is V210GalriNorInstrument v210Instrument)
            {
                AutoDiscoverResponse autoDiscoverResponse = await v210Instrument.GetInstrumentInfo().ConfigureAwait(true);

                if (autoDiscoverResponse == null)
                {
                    return (GalriNorLoginResult.ConfigurationError, null);
                }

                if (autoDiscoverResponse.CurrentStatus.RunningStatus.ToUpper() != "IDLE")
                {
                    return (GalriNorLoginResult.InstrumentNotIdle, null);
                }
                
                User user;

                try
                {
                    LoginStatus loginStatus = await v210Instrument.Login(username, clearTextPassword).ConfigureAwait(true);

                    if (loginStatus?.success != true || loginStatus.user?.userGroup?[0] == null)
                    {
                        Log.Warning($"Login failed for username '{username}', login status success: {loginStatus?.success}");
                        return (GalriNorLoginResult.IncorrectUsernameOrPassword, null);
                    }

                    user = loginStatus.user;
                }
                catch (Exception e)
                {
                    Log.Error(e, $"Login failed, exception while attempting to log in with username: {username}");
                    return (GalriNorLoginResult.ConnectionError, null);
                }

                object instrumentConfig = await v210Instrument.GetConfig().ConfigureAwait(true);

                if (!(instrumentConfig is V210Concretes.InstrumentConfig instrumentConfigV210))
                {
                    Log.Error($"Login failed, couldn't get instrument configuration while attempting to log in with username: {username}");
                    return (GalriNorLoginResult.ConfigurationError, null);
                }


                switch (user.userGroup[0])
                {
                    case 0:
                        return (GalriNorLoginResult.Success, BrivaTia.Instrument.ConfigurationHelper.GetAdministratorPermissionLevel(true));
                    case 1:
                        return (GalriNorLoginResult.Success, UserGroup.CreateDefault("Default", hold: true));
                    default:
                        return (GalriNorLoginResult.Success, instrumentConfigV210.UserGroups?.FirstOrDefault(ug => ug.userGroupNumber == user.userGroup[0]));
                }
            }

            // The v200 branch logs in the same way, but it reads no group array and fetches no
            // config; the permission level comes from the user's level value instead.
            if (instrument is V200GalriNorInstrument v200Instrument)
            {
                AutoDiscoverResponse autoDiscoverResponse = await v200Instrument.GetInstrumentInfo().ConfigureAwait(true);

                if (autoDiscoverResponse == null)
                {
                    return (GalriNorLoginResult.ConfigurationError, null);
                }

                if (autoDiscoverResponse.CurrentStatus.RunningStatus.ToUpper() != "IDLE")
                {
                    return (GalriNorLoginResult.InstrumentNotIdle, null);
                }
                
                V200Concretes.User user;

                try
                {
                    V200Concretes.LoginStatus loginStatus = await v200Instrument.Login(username, clearTextPassword).ConfigureAwait(true);

                    // Only the success flag and a non-null user are checked here, since there is
                    // no group entry to read.
                    if (!(loginStatus?.success == true) || loginStatus.user == null)
                    {
                        Log.Warning($"Login failed for username '{username}', login status success: {loginStatus?.success}");
                        return (GalriNorLoginResult.IncorrectUsernameOrPassword, null);
                    }

                    user = loginStatus.user;
                }
                catch (Exception e)
                {
                    Log.Error(e, $"Login failed, exception while attempting to log in with username: {username}");
                    return (GalriNorLoginResult.ConnectionError, null);
                }

                // The level is compared against the administrator, power user and operator
                // constants in that order. Any other value gets the default group with hold set
                // and is still reported as Success.
                if (user.level == UserLevel.UserLevelAdministrator.Level)
                {
                    return (GalriNorLoginResult.Success, BrivaTia.Instrument.ConfigurationHelper.GetAdministratorPermissionLevel(true));
                }

                if (user.level == UserLevel.UserLevelPowerUser.Level)
                {
                    return (GalriNorLoginResult.Success, BrivaTia.Instrument.ConfigurationHelper.GetPowerUserPermissionLevel(true));
                }

                if (user.level == UserLevel.UserLevelOperator.Level)
                {
                    return (GalriNorLoginResult.Success, BrivaTia.Instrument.ConfigurationHelper.GetOperatorPermissionLevel(true));
                }

                return (GalriNorLoginResult.Success, UserGroup.CreateDefault("Default", hold: true));
            }

            // Reached when no type test matched, which includes a null instrument.
            throw new NotSupportedException($"XChange doesn't support logging in to GalriNor Instrument {instrument}");
        }


        /// <summary>
        /// Checks credentials against the users, groups and settings in a config file without
        /// contacting an instrument. A null result means either that the login failed or that no
        /// group could be determined; unlike the async overload, no result code says which.
        /// </summary>
        public static UserGroup LoginAndGetPermissionLevel(GalriNorConfigFileViewModel configFileViewModel, string username, string clearTextPassword)
        {
            // Versions 2.01 to 2.6 listed here share one path and 2.00 has its own. The match is
            // on the exact string, so for example "2.1" or a null version falls to the default
            // case and throws.
            switch (configFileViewModel.Validation.Version)
            {
                case "2.6":
                case "2.5":
                case "2.4":
                case "2.03":
                case "2.02":
                case "2.01":
                {
                    // Every user on this path, local accounts included, needs an Active Directory
                    // config in the settings; without it the method returns null before any
                    // password is checked.
                    if (configFileViewModel.Settings?.protocolParam?.adConfig == null)
                    {
                        return null;
                    }

                    // The username match ignores case. `as` gives null both when no user matches
                    // and when the match is not a UserViewModelV210. A null here is allowed,
                    // because the flags below let unlisted users authenticate through directory
                    // groups.
                    UserViewModelV210 userViewModelV210 = configFileViewModel.Users.FirstOrDefault(u => string.Equals(u.Username, username, StringComparison.OrdinalIgnoreCase)) as UserViewModelV210;

                    bool enableUserADGroups = false;
                    bool enableUserPasswordLocalCache = false;

                    // If the settings do not hold the v210 AuthenticationParam type, both flags
                    // stay false and every non-local user takes the plain credential check below.
                    if (configFileViewModel.Settings.authenticationParam is BrivaTia.v210.Concretes.AuthenticationParam authenticationParam)
                    {
                        // Group lookup through Active Directory is used only when the setting is
                        // on and the user is either absent from the file or has an account type of
                        // exactly "AD". For example, an unlisted user with the setting on goes to
                        // the group query, while a listed "local" user never does.
                        enableUserADGroups = authenticationParam.enableUserADGroups &&
                                             (userViewModelV210?.AccountType?.Equals("AD") == true || userViewModelV210 == null);
                        enableUserPasswordLocalCache = authenticationParam.enableUserPasswordLocalCache;
                    }

                    // The "local" match is case-sensitive. A local account is checked only against
                    // its stored hash and salt; on success control falls through to the group
                    // switch at the end of this case.
                    if (userViewModelV210?.AccountType?.Equals("local") == true)
                    {
                        if (!BrivaTia.v210.GalriNorPasswords.CheckPassword(clearTextPassword, userViewModelV210.User.password, userViewModelV210.User.salt))
                        {
                            return null;
                        }
                    }
                    else if (!enableUserADGroups)
                    {
                        // A plain Active Directory credential check with the typed username. On
                        // success control also reaches the group switch, so an unlisted user with
                        // valid directory credentials still gets null there, because the file has
                        // no entry to take a group from.
                        if (!ActiveDirectoryHelper.IsValidCredentials(configFileViewModel.Settings.protocolParam.adConfig.baseDN,
                                                                      configFileViewModel.Settings.protocolParam.adConfig.secure, username,
                                                                      clearTextPassword))
                        {
                            return null;
                        }
                    }
                    else
                    {
                        (UserPrincipal user, List<string> adUserGroups) queryResult = ActiveDirectoryHelper.QueryUser(configFileViewModel.Settings.protocolParam.adConfig.baseDN, configFileViewModel.Settings.protocolParam.adConfig.secure, username, clearTextPassword);

                        // The account is checked for null below, and its group names decide the
                        // lookup.
                        UserPrincipal user = queryResult.user;
                        List<string> adUserGroups = queryResult.adUserGroups;

                        // If our account exists in Active Directory and we are in one of the Active Directory groups being used by an XChange
                        // GalriNor Group, then we can determine the user access levels from the AD group.
                        if (user != null && adUserGroups?.Any() == true)
                        {
                            // Config groups are sorted by ascending priority, and the first whose
                            // adGroups shares any name with the user's groups, ignoring case,
                            // wins. A user in "QA" and "Lab", facing a priority 0 group mapped to
                            // "Lab" and a priority 2 group mapped to "qa", gets the priority 0
                            // group. If none match, this returns null at once and the local cache
                            // below is not tried.
                            return configFileViewModel.UserGroups?.OrderBy(ug => ug.UserGroup.priority)
                                                                  .FirstOrDefault(ug => ug.UserGroup.adGroups?.Any(configAdGroup => // Also, the names of the AD groups need to match
                                                                                                                       adUserGroups.Any(adUserGroup => configAdGroup.Equals(adUserGroup, StringComparison.OrdinalIgnoreCase)))
                                                                                        == true)?.UserGroup;
                        }

                        // If our account exists in Active Directory but we cannot determine the user level from XChange GalriNor UserGroup AD groups, we can
                        // check if we can use the local authentication as a backup.
                        if (enableUserPasswordLocalCache && userViewModelV210 != null &&
                            BrivaTia.v210.GalriNorPasswords.CheckPassword(clearTextPassword, userViewModelV210.User.password, userViewModelV210.User.salt))
                        {
                            // The cached-password fallback needs the setting, a listed user and a
                            // matching stored hash. The group is looked up only by number in the
                            // file, so numbers 0 and 1 do not get the built-in administrator or
                            // default groups as they do in the switch below.
                            return configFileViewModel.UserGroups?.FirstOrDefault(ug => ug.UserGroup.userGroupNumber == userViewModelV210.UserGroup)?.UserGroup;
                        }

                        // Otherwise, we couldn't log in successfully using Active Directory or local authentication.
                        return null;
                    }

                    // Reached only after a successful local or plain directory check. A null group
                    // number, which includes an unlisted user, gives null. 0 and 1 map to the
                    // built-in administrator group and the held default group, and other numbers
                    // are looked up in the file's groups, giving null when none matches.
                    switch (userViewModelV210?.UserGroup)
                    {
                        case null:
                            return null;
                        case 0:
                            return BrivaTia.Instrument.ConfigurationHelper.GetAdministratorPermissionLevel(true);
                        case 1:
                            return UserGroup.CreateDefault("Default", hold: true);
                        default:
                            return configFileViewModel.UserGroups?.FirstOrDefault(ug => ug.UserGroup.userGroupNumber == userViewModelV210.UserGroup)?.UserGroup;
                    }
                }
                // Version 2.00 accepts only users listed in the file as UserViewModelV200;
                // unlisted users get null even with valid directory credentials.
                case "2.00":
                {
                    if (!(configFileViewModel.Users.FirstOrDefault(u => string.Equals(u.Username, username, StringComparison.OrdinalIgnoreCase)) is UserViewModelV200 user))
                    {
                        return null;
                    }

                    // Any exception from the password check or the directory check gives null
                    // instead of propagating, including one raised because the Active Directory
                    // settings are missing.
                    try
                    {
                        // The "local" match is case-sensitive; any other account type, null
                        // included, is checked against Active Directory.
                        if (user.AccountType?.Equals("local") == true)
                        {
                            if (!BrivaTia.v200.GalriNorPasswords.CheckPassword(clearTextPassword, user.User.password, user.User.salt))
                            {
                                return null;
                            }
                        }
                        else
                        {
                            // The directory check uses the username stored in the file, not the
                            // typed one; because the lookup ignored case, the two can differ only
                            // in letter case.
                            if (!ActiveDirectoryHelper.IsValidCredentials(configFileViewModel.Settings.protocolParam.adConfig.baseDN,
                                                                          configFileViewModel.Settings.protocolParam.adConfig.secure, user.Username,
                                                                          clearTextPassword))
                            {
                                return null;
                            }
                        }
                    }
                    catch
                    {
                        return null;
                    }

                    // Same level mapping as the v200 instrument branch: the administrator, power
                    // user and operator constants are checked in that order, and any other level
                    // gets the default group with hold set.
                    if (user.Level == UserLevel.UserLevelAdministrator.Level)
                    {
                        return BrivaTia.Instrument.ConfigurationHelper.GetAdministratorPermissionLevel(true);
                    }

                    if (user.Level == UserLevel.UserLevelPowerUser.Level)
                    {
                        return BrivaTia.Instrument.ConfigurationHelper.GetPowerUserPermissionLevel(true);
                    }

                    if (user.Level == UserLevel.UserLevelOperator.Level)
                    {
                        return BrivaTia.Instrument.ConfigurationHelper.GetOperatorPermissionLevel(true);
                    }

                    return UserGroup.CreateDefault("Default", hold: true);
                }

                default:
                    // Reached for any version string not listed above, including null.
                    throw new NotSupportedException($"XChange doesn't support logging in to GalriNor Config File Version " +
                                                    $"{configFileViewModel.Validation.Version}");
            }
        }
    }
}
