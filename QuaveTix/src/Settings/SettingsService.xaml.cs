/*
 * Stores the application's settings as JSON strings in the Settings table of ConfigDbContext. Each
 * row is keyed by setting name and an optional username, and a missing row falls back to a
 * built-in default or to default(T). Most properties are thin wrappers that pass the property name
 * as the key, through nameof on reads and CallerMemberName on writes, so renaming a property
 * orphans its stored value. A few setters do more before or after saving: they walk the user
 * through admin login dialogs, refuse Active Directory accounts, push the idle timeout to
 * AuthenticationService, switch USB drivers with pnputil, or swap localized resource dictionaries.
 * Nothing is cached, so every get and set opens its own database context.
 */
using BrivaTia.v200.Concretes;
using QuaveTix.Authentication;
using QuaveTix.Controls;
using QuaveTix.Helpers;
using QuaveTix.Views.ApexConfigManager;
using Database.Model;
using Microsoft.EntityFrameworkCore;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Markup;
using Telerik.Windows.Controls;
using IOPath = System.IO.Path;
using WinFormsMessageBoxIcon = System.Windows.Forms.MessageBoxIcon;

namespace QuaveTix.Settings
{
    /// <summary>
    /// Holds no settings in memory apart from the defaults dictionary. Every instance therefore
    /// reads and writes the same rows, whether it is Current or one made with the public
    /// constructor.
    /// </summary>
    public class SettingsService
    {
        public SettingsService() 
        {
        }

        public static SettingsService Current { get; } = new SettingsService();

        public const string SystemLocale = "System";

        /// <summary>
        /// Captured once, when the type's static members are initialized and before any Locale
        /// setter changes the thread culture. Choosing "System" again later restores this startup
        /// culture rather than the last one applied.
        /// </summary>
        private static CultureInfo SystemCultureInfo { get; } = Thread.CurrentThread.CurrentCulture;

        /// <summary>
        /// Both driver paths are resolved under the application's base directory. The USB driver
        /// setter refuses to run unless both .inf files exist there.
        /// </summary>
        private string GalriNorLibUsbDriverLocation => IOPath.Combine(AppDomain.CurrentDomain.BaseDirectory, @"Drivers\libusb-win32\GalriNor_libusb-win32.inf");
        private string GalriNorVirtualSerialPortDriverLocation => IOPath.Combine(AppDomain.CurrentDomain.BaseDirectory, @"Drivers\galrinor_usb.inf");

        /// <summary>
        /// Has no entry in the defaults dictionary, so it reads false until a value is saved.
        /// Assigning it only starts the dialog flow in SetUsersEnabled, and the stored value may
        /// stay unchanged.
        /// </summary>
        public bool IsUsersEnabled
        {
            get => GetSettingValue<bool>(nameof(IsUsersEnabled));
            set => SetUsersEnabled(value);
        }

        /// <summary>
        /// Changes the setting only after the user confirms in dialogs, and enabling also needs a
        /// local admin to log in. Every path in this method that ends ends by invoking callback
        /// once, whether or not anything was saved. The callback therefore signals completion, not
        /// success.
        /// </summary>
        public void SetUsersEnabled(bool isEnableUsers, Action callback = null)
        {
            var apexConfigManagerWindow = Application.Current.MainWindow?.Content as ApexConfigManagerWindow;

            // Without the config manager window there is nowhere to show dialogs, so nothing is
            // saved and the callback runs at once.
            if (apexConfigManagerWindow == null)
            {
                callback?.Invoke();
                return;
            }

            if (isEnableUsers)
            {
                // A local admin must exist and log in to confirm.
                using (var ctx = new ConfigDbContext())
                {
                    // This only checks that some local admin exists. The admin checked later is
                    // whoever logs in at the prompt.
                    var adminUser = ctx.Users.FirstOrDefault(u => u.Level == (int)AccessLevel.SystemAdministrator && u.AccountType == "local"); // u.IsAdmin, written so SQL can evaluate it

                    if (adminUser == null)
                    {
                        TelerikRadWindowExt.ShowConfirmationDialogOverlay(new ConfirmationDialog(System.Windows.Forms.MessageBoxButtons.OK, WinFormsMessageBoxIcon.Hand)
                        {
                            MessageText = (string)Application.Current.TryFindResource("Message_Error_No_Local_Admin")
                        });
                        callback?.Invoke();
                        return;
                    }
                }

                // The continuation compares Result only against Cancel, so any other result goes
                // on to the login prompt.
                var confirmationDialog = new ConfirmationDialog(System.Windows.Forms.MessageBoxButtons.OKCancel, WinFormsMessageBoxIcon.Asterisk)
                {
                    MessageText = (string)Application.Current.TryFindResource("Message_Log_In_As_Admin")
                };
                TelerikRadWindowExt.ShowConfirmationDialogOverlay(confirmationDialog, () =>
                {
                    if (confirmationDialog.Result == System.Windows.Forms.DialogResult.Cancel)
                    {
                        callback?.Invoke();
                        return;
                    }

                    // The continuation runs after the login attempt and decides the outcome from
                    // whoever is authenticated at that moment.
                    apexConfigManagerWindow.PromptForUserLogin(false, false, null, () =>
                    {
                        // With no authenticated user, the ?? false makes this test false. The
                        // else-if that follows is also false, because a null bool? compared with
                        // false is false. Such a user sees no message and is only logged out.
                        if (AuthenticationService.Current.AuthenticatedUser?.IsAdmin ?? false)
                        {
                            // local admin can always re-enable users.
                            if (AuthenticationService.Current.AuthenticatedUser.AccountType == "local")
                            {
                                // Only this branch saves true. It returns before the Logout below,
                                // so the local admin stays logged in.
                                SetSettingValue(isEnableUsers, nameof(IsUsersEnabled));
                                callback?.Invoke();
                                return;
                            }
                            // AD accounts cannot automatically enable users, but Local can.
                            else
                            {
                                // An AD admin gets this message and then falls through to Logout,
                                // so the session opened by the prompt does not persist.
                                TelerikRadWindowExt.ShowConfirmationDialogOverlay(new ConfirmationDialog()
                                {
                                    MessageText = (string)Application.Current.TryFindResource("Message_Log_In_As_Local_Admin_Not_AD")
                                });
                            }
                        }
                        else if (AuthenticationService.Current.AuthenticatedUser?.IsAdmin == false)
                        {
                            TelerikRadWindowExt.ShowConfirmationDialogOverlay(new ConfirmationDialog()
                            {
                                MessageText = (string)Application.Current.TryFindResource("Message_Log_In_As_Local_Admin")
                            });
                        }

                        // Reached on every post-login path except the local-admin success,
                        // whatever account just logged in.
                        AuthenticationService.Current.Logout();
                        callback?.Invoke();
                    });
                },
                false);
            }
            else
            {
                // Disabling needs only a confirmation. OK saves false and logs the current user
                // out, while any other result leaves both the setting and the session as they
                // were.
                var confirmationDialog = new ConfirmationDialog(System.Windows.Forms.MessageBoxButtons.OKCancel, WinFormsMessageBoxIcon.Asterisk)
                {
                    MessageText = (string)Application.Current.TryFindResource("Message_Confirm_Disable_Users")
                };
                TelerikRadWindowExt.ShowConfirmationDialogOverlay(confirmationDialog, () =>
                {
                    if (confirmationDialog.Result == System.Windows.Forms.DialogResult.OK)
                    {
                        SetSettingValue(isEnableUsers, nameof(IsUsersEnabled));
                        AuthenticationService.Current.Logout();
                    }
                    callback?.Invoke();
                },
                false);
            }
        }

        public string ActiveDirectoryDomain
        {
            get => GetSettingValue<string>(nameof(ActiveDirectoryDomain));
            // Only an account whose type is exactly "AD" is refused. A local account, or no
            // logged-in user at all, falls through to the save.
            set
            {
                // restrict to local admins only because this affects what accounts can login.
                if (AuthenticationService.Current.AuthenticatedUser?.AccountType == "AD")
                {
                    // When the main window's content is not a RadWindow, the change is dropped
                    // without any message.
                    if (Application.Current.MainWindow?.Content is not RadWindow)
                    {
                        return;
                    }
                    TelerikRadWindowExt.ShowConfirmationDialogOverlay(new ConfirmationDialog()
                    {
                        MessageText = (string)Application.Current.TryFindResource("Message_Change_AD_Domain_Login_Local_Admin")
                    });
                    return;
                }

                // CallerMemberName supplies "ActiveDirectoryDomain" here. The call must stay
                // directly inside this accessor, or the key changes.
                SetSettingValue(value);
            }
        }

        /// <summary>
        /// With no default entry, this reads false until it is set.
        /// </summary>
        public bool IsCsvFileImportEnabled
        {
            get => GetSettingValue<bool>(nameof(IsCsvFileImportEnabled));
            set => SetSettingValue(value);
        }

        public bool IsAuditTrailImportedWithData
        {
            get => GetSettingValue<bool>(nameof(IsAuditTrailImportedWithData));
            set => SetSettingValue(value);
        }

        /// <summary>
        /// Whether the start and end dates picked on the import screen also limit what is
        /// imported, not only what is shown there. On unless turned off.
        /// </summary>
        public bool IsDataImportFilteringAllowed
        {
            get => GetSettingValue<bool>(nameof(IsDataImportFilteringAllowed));
            set => SetSettingValue(value);
        }

        public bool IsComplianceReportsImportedWithData
        {
            get => GetSettingValue<bool>(nameof(IsComplianceReportsImportedWithData));
            set => SetSettingValue(value);
        }

        /// <summary>
        /// With no default entry, this reads false until it is set.
        /// </summary>
        public bool UseSecureActiveDirectory
        {
            get => GetSettingValue<bool>(nameof(UseSecureActiveDirectory));
            set => SetSettingValue(value);
        }

        /// <summary>
        /// Defaults to 10 minutes. Only the setter pushes the value to AuthenticationService, and
        /// reading the setting does not update the idle interval.
        /// </summary>
        public int AutoLogoutTimeInMinutes
        {
            get => GetSettingValue<int>(nameof(AutoLogoutTimeInMinutes));
            set
            {
                // Negative values are ignored without feedback. Zero is saved and passed on as
                // TimeSpan.Zero.
                if (value < 0)
                {
                    return;
                }

                SetSettingValue(value);
                AuthenticationService.Current.IdleTimeoutInterval = TimeSpan.FromMinutes(value);
            }
        }

        /// <summary>
        /// With no default entry, this reads 0 until it is set.
        /// </summary>
        public int MaxPasswordAgeInDays
        {
            get => GetSettingValue<int>(nameof(MaxPasswordAgeInDays));
            set => SetSettingValue(value);
        }

        public bool IsFailedLoginLockEnabled
        {
            get => GetSettingValue<bool>(nameof(IsFailedLoginLockEnabled));
            set => SetSettingValue(value);
        }

        public bool RequireComplexUserPasswords
        {
            get => GetSettingValue<bool>(nameof(RequireComplexUserPasswords));
            set => SetSettingValue(value);
        }

        /// <summary>
        /// The misspelled name is also the database key, so correcting it would lose stored values.
        /// </summary>
        public bool AllowOperatersToChangeReports
        {
            get => GetSettingValue<bool>(nameof(AllowOperatersToChangeReports));
            set => SetSettingValue(value);
        }

        public bool AllowOperatersToChangeDataTables
        {
            get => GetSettingValue<bool>(nameof(AllowOperatersToChangeDataTables));
            set => SetSettingValue(value);
        }

        public bool AllowOperatersToChangeGraphs
        {
            get => GetSettingValue<bool>(nameof(AllowOperatersToChangeGraphs));
            set => SetSettingValue(value);
        }

        public bool IsIAQCalculationsEnabled
        {
            get => GetSettingValue<bool>(nameof(IsIAQCalculationsEnabled));
            set => SetSettingValue(value);
        }

        public decimal AssumedParticleDensity
        {
            get => GetSettingValue<decimal>(nameof(AssumedParticleDensity));
            set => SetSettingValue(value);
        }

        public TemperatureUnit PreferredTemperatureUnit
        {
            get => GetSettingValue<TemperatureUnit>(nameof(PreferredTemperatureUnit));
            set => SetSettingValue(value);
        }

        /// <summary>
        /// Stored per logged-in user and left out of the audit log. With nobody logged in, the
        /// username is null and the global row with this name is used instead.
        /// </summary>
        public string PreferredDataTableExportFileFormat
        {
            get => GetSettingValue<string>(nameof(PreferredDataTableExportFileFormat), AuthenticationService.Current.AuthenticatedUsername);
            set => SetSettingValue(value, username: AuthenticationService.Current.AuthenticatedUsername, addAuditLogEntry: false);
        }

        public string PreferredAuditLogExportFileFormat
        {
            get => GetSettingValue<string>(nameof(PreferredAuditLogExportFileFormat), AuthenticationService.Current.AuthenticatedUsername);
            set => SetSettingValue(value, username: AuthenticationService.Current.AuthenticatedUsername, addAuditLogEntry: false);
        }

        public string PreferredGraphExportFileFormat
        {
            get => GetSettingValue<string>(nameof(PreferredGraphExportFileFormat), AuthenticationService.Current.AuthenticatedUsername);
            set => SetSettingValue(value, username: AuthenticationService.Current.AuthenticatedUsername, addAuditLogEntry: false);
        }

        public bool IsDataRecordTagReImported
        {
            get => GetSettingValue<bool>(nameof(IsDataRecordTagReImported));
            set => SetSettingValue(value);
        }

        /// <summary>
        /// The first read has no stored value and no default, so it detects the installed driver
        /// once and saves the result. After that the stored bool is returned.
        /// </summary>
        public bool UseGalriNorLibUsbDriver
        {
            get
            {
                // bool? is used so that a missing row arrives as null, through default(T), and can
                // be told apart from a stored false.
                var setting = GetSettingValue<bool?>(nameof(UseGalriNorLibUsbDriver));

                if (setting == null)
                {
                    try
                    {
                        // Looks for the libusb .inf file name, case-insensitively, in pnputil's
                        // driver listing for that class. A null listing after a non-zero exit
                        // turns into false, because a lifted int? compared with 0 is false when
                        // null. Any exception also counts as false.
                        setting = GetDriverDetails("libusb-win32 devices")?.IndexOf(IOPath.GetFileName(GalriNorLibUsbDriverLocation), StringComparison.OrdinalIgnoreCase) >= 0;
                    }
                    catch
                    {
                        setting = false;
                    }
                    // The detected value is written with the normal audit entry, whose Before is
                    // empty because bool? has no default.
                    SetSettingValue(setting);
                }

                return (bool)setting;
            }
            // Swaps which of the two drivers is installed and which is removed, then rescans USB
            // devices behind a progress overlay. The setter returns before the overlay is hidden.
            set
            {
                var apexConfigManagerWindow = Application.Current.MainWindow?.Content as ApexConfigManagerWindow;
                if (apexConfigManagerWindow == null)
                {
                    return;
                }

                if (!File.Exists(GalriNorLibUsbDriverLocation) || !File.Exists(GalriNorVirtualSerialPortDriverLocation))
                {
                    TelerikRadWindowExt.ShowConfirmationDialogOverlay(new ConfirmationDialog()
                    {
                        MessageText = (string)Application.Current.TryFindResource("Message_Driver_Folder_Not_Intact")
                    });

                    return;
                }

                bool isSuccessful = false;

                if (value)
                {
                    // The non-short-circuit & runs both pnputil calls even when the first fails.
                    // On enable, the serial-port .inf gets "-f -d" and the libusb .inf gets "-i
                    // -a". Disabling does the reverse.
                    if (ModifyDriver(GalriNorVirtualSerialPortDriverLocation, "-f -d") & ModifyDriver(GalriNorLibUsbDriverLocation, "-i -a"))
                    {
                        isSuccessful = true;
                    }
                }
                else
                {
                    if (ModifyDriver(GalriNorLibUsbDriverLocation, "-f -d") & ModifyDriver(GalriNorVirtualSerialPortDriverLocation, "-i -a"))
                    {
                        isSuccessful = true;
                    }
                }

                // The new choice is stored even when a pnputil call failed. The failure only
                // appears as the error message in the overlay continuation.
                SetSettingValue(value);

                var progressBar = new LorledorProgressBar()
                {
                    ProgressLabel = (string)Application.Current.TryFindResource("Label_Loading"),
                    ProgressBar =
                    {
                        IsIndeterminate = true
                    }
                };

                TelerikRadWindowExt.ShowOverlay(progressBar, () =>
                {
                    apexConfigManagerWindow.ConfigManager.ApexList?.UsbManualScan();

                    if (!isSuccessful)
                    {
                        TelerikRadWindowExt.ShowConfirmationDialogOverlay(new ConfirmationDialog()
                        {
                            MessageText = (string)Application.Current.TryFindResource("Message_Driver_Install_Error")
                        });
                    }
                });

                // Hides the overlay about five seconds later on the UI thread through the
                // Dispatcher. The finally block hides it even if the wait is interrupted.
                Task.Run(() =>
                {
                    try
                    {
                        Thread.Sleep(TimeSpan.FromSeconds(5));
                    }
                    finally
                    {
                        Application.Current.Dispatcher.Invoke(() =>
                        {
                            TelerikRadWindowExt.HideOverlay(progressBar);
                        });
                    }
                });
            }
        }

        /// <summary>
        /// Runs pnputil through cmd /c with the "runas" verb, which needs UseShellExecute and asks
        /// Windows for elevation. Win32Exception covers a start that fails, such as a declined
        /// elevation prompt, and it returns false. Otherwise it waits without a timeout and reports
        /// success only for exit code 0, which cmd /c passes on from pnputil.
        /// </summary>
        private static bool ModifyDriver(string driverPath, string flags)
        {
            var proc = new Process();

            proc.StartInfo.UseShellExecute = true;
            proc.StartInfo.FileName = "cmd.exe";
            proc.StartInfo.Verb = "runas";
            // Only the driver path is quoted, so a base directory containing spaces survives. The
            // flags are inserted unquoted.
            proc.StartInfo.Arguments = @"/c %windir%\System32\pnputil.exe " + flags + " \"" + driverPath + "\"";

            try
            {
                proc.Start();
            }
            catch (Win32Exception)
            {
                proc.Dispose();
                return false;
            }
            proc.WaitForExit();
            var exitCode = proc.ExitCode;
            proc.Dispose();

            return exitCode == 0;
        }

        /// <summary>
        /// E.g "libusb-win32 devices"
        /// </summary>
        private static string GetDriverDetails(string className)
        {
            // Runs without a shell or window and with standard output redirected, so the text can
            // be read back instead of being shown.
            var proc = new Process()
            {
                StartInfo =
                {
                    UseShellExecute = false,
                    CreateNoWindow = true,
                    RedirectStandardOutput = true,
                    FileName = "cmd.exe",
                    Arguments = @"/c %windir%\System32\pnputil.exe /enum-drivers /class """ + className + @""""
                }
            };
            
            proc.Start();

            // The wait is capped at 5 seconds. ReadToEnd then collects everything until the pipe
            // closes. ExitCode throws if the process still has not exited, and the only caller
            // catches that and treats it as no driver.
            proc.WaitForExit(5000);

            var detailsString = proc.StandardOutput.ReadToEnd();

            var exitCode = proc.ExitCode;
            proc.Dispose();

            if (exitCode != 0)
            {
                return null;
            }

            return detailsString;
        }

        /// <summary>
        /// Defaults to 100 rows.
        /// </summary>
        public int TablePageSize
        {
            get => GetSettingValue<int>(nameof(TablePageSize));
            set => SetSettingValue(value);
        }

        public bool ShowStartTimeInDataTables
        {
            get => GetSettingValue<bool>(nameof(ShowStartTimeInDataTables));
            set => SetSettingValue(value);
        }

        /// <summary>
        /// Applies the culture to the current thread, the main window, the merged string
        /// dictionaries and Telerik's LocalizationManager. It saves only when the value differs
        /// from the stored one. A null value is ignored.
        /// </summary>
        public string Locale
        {
            get => GetSettingValue<string>(nameof(Locale));
            set
            {
                if (value == null)
                {
                    return;
                }

                // The old culture is rebuilt from the stored setting, so applying a locale at
                // startup treats the stored value as both old and new.
                var oldCulture = Locale == SystemLocale ? SystemCultureInfo : new CultureInfo(Locale);
                var newCulture = value == SystemLocale ? SystemCultureInfo : new CultureInfo(value);
                Thread.CurrentThread.CurrentCulture = newCulture;
                Thread.CurrentThread.CurrentUICulture = newCulture;
                ApexConfigManagerWindow.Current.Language = XmlLanguage.GetLanguage(newCulture.IetfLanguageTag);
                
                // No old dictionary is removed when the culture is unchanged or the old name
                // starts with "en". Otherwise lookups go from the full name to the parent culture
                // to the part before '-'. For example, "de-CH" tries "de-CH" first and then "de".
                var oldLocalizedResourceDictionary = oldCulture.Name.Equals(newCulture.Name) ||
                    oldCulture.Name.StartsWith("en", StringComparison.OrdinalIgnoreCase) ? null : (
                    LocalizationHelper.GetStringResources(oldCulture.Name) ??
                    LocalizationHelper.GetStringResources(oldCulture.Parent.Name) ??
                    LocalizationHelper.GetStringResources(oldCulture.Name.Split('-')[0]));
                var newLocalizedResourceDictionary =
                    LocalizationHelper.GetStringResources(newCulture.Name) ??
                    LocalizationHelper.GetStringResources(newCulture.Parent.Name) ??
                    LocalizationHelper.GetStringResources(newCulture.Name.Split('-')[0]);

                if (oldLocalizedResourceDictionary != null)
                {
                    // The match is by reference, so removal only happens when GetStringResources
                    // returns the same instance that was merged earlier.
                    var dict = Application.Current.Resources.MergedDictionaries.FirstOrDefault(mergedDictionary => mergedDictionary == oldLocalizedResourceDictionary);
                    if (dict != null)
                    {
                        Application.Current.Resources.MergedDictionaries.Remove(dict);
                    }
                }

                // The Contains check keeps a dictionary from being merged twice. For example, when
                // the old and new culture are the same, the old dictionary is null and is not
                // removed, and the new one is already present.
                if (newLocalizedResourceDictionary != null && !Application.Current.Resources.MergedDictionaries.Contains(newLocalizedResourceDictionary))
                {
                    Application.Current.Resources.MergedDictionaries.Add(newLocalizedResourceDictionary);
                }

                LocalizationManager.Manager.Culture = newCulture;

                // Reapplying the stored locale, as at startup, updates the UI but writes no row
                // and no audit entry.
                if (value == Locale)
                {
                    return;
                }

                SetSettingValue(value);
            }
        }

        /// <summary>
        /// Per-user text blobs that are kept out of the audit log. Like every value, the string is
        /// itself stored as JSON, meaning as a quoted literal.
        /// </summary>
        public string LorledorPersistedSettingsGridViewProperties
        {
            get => GetSettingValue<string>(nameof(LorledorPersistedSettingsGridViewProperties), AuthenticationService.Current.AuthenticatedUsername);
            set => SetSettingValue(value, username: AuthenticationService.Current.AuthenticatedUsername, addAuditLogEntry: false);
        }

        public string LorledorPersistedSettingsComboBoxProperties
        {
            get => GetSettingValue<string>(nameof(LorledorPersistedSettingsComboBoxProperties), AuthenticationService.Current.AuthenticatedUsername);
            set => SetSettingValue(value, username: AuthenticationService.Current.AuthenticatedUsername, addAuditLogEntry: false);
        }

        public string LorledorPersistedSettingsDateTimePickerProperties
        {
            get => GetSettingValue<string>(nameof(LorledorPersistedSettingsDateTimePickerProperties), AuthenticationService.Current.AuthenticatedUsername);
            set => SetSettingValue(value, username: AuthenticationService.Current.AuthenticatedUsername, addAuditLogEntry: false);
        }

        /// <summary>
        /// The key joins a fixed prefix with the prompt text and is stored per user. With no row
        /// and no default, this returns null. The getter and setter must use an identical prefix.
        /// </summary>
        public System.Windows.Forms.DialogResult? GetConfirmationDialogPreselectedDialogResult(string confirmationDialogPrompt) =>
            GetSettingValue<System.Windows.Forms.DialogResult?>($"GetConfirmationDialogPreselectedDialogResult:{confirmationDialogPrompt}",
                AuthenticationService.Current.AuthenticatedUsername);

        public void SetConfirmationDialogPreselectedDialogResult(string confirmationDialogPrompt, System.Windows.Forms.DialogResult dialogResult) =>
            SetSettingValue(dialogResult, $"GetConfirmationDialogPreselectedDialogResult:{confirmationDialogPrompt}",
                AuthenticationService.Current.AuthenticatedUsername, false);

        /// <summary>
        /// Opens a context of its own and takes the first row matching both name and username.
        /// Under EF Core's default null handling, a null username matches rows whose Username is
        /// NULL, which are the global settings. A missing row or a null Value falls back to the
        /// default, and stored text is deserialized as T.
        /// </summary>
        private T GetSettingValue<T>(string settingName, string username = null)
        {
            using (var ctx = new ConfigDbContext())
            {
                var settingValue = ctx.Settings.FirstOrDefault(setting => setting.SettingName == settingName && setting.Username == username)?.Value;

                if (settingValue == null)
                {
                    return GetSettingDefaultValue<T>(settingName);
                }

                return JsonConvert.DeserializeObject<T>(settingValue);
            }
        }

        /// <summary>
        /// Updates the row matching name and username, or adds one. Unless disabled, it records an
        /// audit entry through the same context before SaveChanges. Every per-user write in this
        /// class turns auditing off, so the username suffix on PropertyName is not reached from
        /// here.
        /// </summary>
        private void SetSettingValue<T>(T value, [CallerMemberName] string settingName = null, string username = null, bool addAuditLogEntry = true)
        {
            using (var ctx = new ConfigDbContext())
            {
                var setting = ctx.Settings.FirstOrDefault(setting => setting.SettingName == settingName && setting.Username == username);

                if (setting == null)
                {
                    setting = new Database.Model.Setting
                    {
                        SettingName = settingName,
                        Username = username
                    };
                    ctx.Settings.Add(setting);
                }

                // Add audit log entry.
                if (addAuditLogEntry)
                {
                    var newAuditLog = new AuditLog()
                    {
                        Identifier = (string)Application.Current.TryFindResource("AuditLog_Setting"),
                        PropertyName = AuditLogger.SplitCamelCase(settingName) + (username != null ? " (" + username + ")" : null),
                        Before = (setting.Value == null ? null : JsonConvert.DeserializeObject<T>(setting.Value)?.ToString()) ?? GetSettingDefaultValue<T>(settingName)?.ToString(),
                        After = value.ToString(),
                        Username = AuthenticationService.Current.AuthenticatedUsername,
                        CreatedOn = DateTime.UtcNow
                    };
                    DatabaseHelper.Record(newAuditLog, ctx);
                }

                // Serialized with Newtonsoft as JSON, so a hand-edited row must hold JSON that can
                // be read back as T.
                setting.Value = JsonConvert.SerializeObject(value);
                ctx.SaveChanges();
            }
        }

        /// <summary>
        /// Values are unboxed with (T), so each boxed type must match the property type exactly.
        /// That is why 10 is an int and 2.5M a decimal, and a plain 2.5 would be a double and fail
        /// the decimal cast. Names missing here fall to default(T).
        /// </summary>
        private readonly Dictionary<string, object> defaultSettingValues = new Dictionary<string, object>()
        {
            { nameof(IsAuditTrailImportedWithData), true },
            { nameof(IsComplianceReportsImportedWithData), true },
            { nameof(IsDataImportFilteringAllowed), true },
            { nameof(AutoLogoutTimeInMinutes), 10 },
            { nameof(PreferredTemperatureUnit), TemperatureUnit.Celsius },
            { nameof(PreferredDataTableExportFileFormat), ".xlsx" },
            { nameof(PreferredAuditLogExportFileFormat), ".xlsx" },
            { nameof(PreferredGraphExportFileFormat), ".png" },
            { nameof(IsDataRecordTagReImported), true },
            { nameof(TablePageSize), 100 },
            { nameof(ShowStartTimeInDataTables), false },
            { nameof(Locale), SystemLocale },
            { nameof(AssumedParticleDensity), 2.5M }
        };

        /// <summary>
        /// A nullable T also unboxes from these entries, so asking for bool? where a bool is listed
        /// still returns the listed value.
        /// </summary>
        private T GetSettingDefaultValue<T>(string settingName)
        {
            if (defaultSettingValues.ContainsKey(settingName))
            {
                return (T)defaultSettingValues[settingName];
            }

            // For names not listed here this is default(T): false, 0, or null. The null is what
            // triggers driver detection in UseGalriNorLibUsbDriver.
            return default;
        }
    }
}
