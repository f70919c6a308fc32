/*
 * Holds the credentials and outcome of a user login against either a connected instrument or a
 * configuration file, for binding. Each constructor sets one of the two targets, and Instrument is
 * checked first wherever both are considered. Auth clears the target's logged-in user and rejects
 * an empty password, then Login asks GalriNorPermissionLevelHelper for a permission group. A null
 * group means failure and sets IsError and a localized ErrorMessage. Auth then writes the user
 * name, or null on failure, back to the target, and for a config file also the permissions.
 */
using System;
using System.ComponentModel;
using System.Threading.Tasks;
using System.Windows;
using BrivaTia.Communication;
using BrivaTia.v210.Concretes;
using QuaveTix.Helpers;
using QuaveTix.ViewModels.ConfigFiles;

namespace QuaveTix.ViewModels.Instrument;

public class GalriNorUserLoginViewModel : INotifyPropertyChanged
{
    private string errorMessage;
    private IGalriNorInstrumentBase instrument;
    private GalriNorConfigFileViewModel configFile;
    private bool isError;
    private bool isAuthenticated;
    private string password;
    private string user;
    private UserGroup loggedInUserPermissions;

    public GalriNorUserLoginViewModel(IGalriNorInstrumentBase instrument)
    {
        Instrument = instrument;
    }

    public GalriNorUserLoginViewModel(GalriNorConfigFileViewModel configFile)
    {
        ConfigFile = configFile;
    }

    public event PropertyChangedEventHandler PropertyChanged;

    public string ErrorMessage
    {
        get => errorMessage;
        set
        {
            if (string.Equals(errorMessage, value, StringComparison.Ordinal)) return;
            var before = ErrorMessage;
            errorMessage = value;
            OnPropertyChanged(nameof(ErrorMessage), before, ErrorMessage);
        }
    }

    /// <summary>
    /// Instrument data takes precedence over the config file. The serial number comes only from an
    /// instrument, so it is null for a config-file login.
    /// </summary>
    public string ConfigurationName => Instrument?.InstrumentInfo?.Name ?? ConfigFile?.Name;
    public string ConfigurationModel => Instrument?.InstrumentInfo?.ModelName ?? ConfigFile?.Validation?.Model;
    public string ConfigurationSerialNumber => Instrument?.InstrumentInfo?.SerialNumber;

    public IGalriNorInstrumentBase Instrument
    {
        get => instrument;
        private set
        {
            if (Equals(instrument, value)) return;
            // All three Configuration values depend on Instrument, so each is read before the
            // field changes to give its notification the old value.
            var beforeConfigurationName = ConfigurationName;
            var beforeConfigurationModel = ConfigurationModel;
            var beforeConfigurationSerialNumber = ConfigurationSerialNumber;
            var beforeInstrument = Instrument;
            instrument = value;
            OnPropertyChanged(nameof(ConfigurationName), beforeConfigurationName, ConfigurationName);
            OnPropertyChanged(nameof(ConfigurationModel), beforeConfigurationModel, ConfigurationModel);
            OnPropertyChanged(nameof(ConfigurationSerialNumber), beforeConfigurationSerialNumber, ConfigurationSerialNumber);
            OnPropertyChanged(nameof(Instrument), beforeInstrument, Instrument);
        }
    }

    public GalriNorConfigFileViewModel ConfigFile
    {
        get => configFile;
        private set
        {
            if (Equals(configFile, value)) return;
            // ConfigurationSerialNumber is not notified here because it never reads ConfigFile.
            var beforeConfigurationName = ConfigurationName;
            var beforeConfigurationModel = ConfigurationModel;
            var beforeConfigurationFile = ConfigFile;
            configFile = value;
            OnPropertyChanged(nameof(ConfigurationName), beforeConfigurationName, ConfigurationName);
            OnPropertyChanged(nameof(ConfigurationModel), beforeConfigurationModel, ConfigurationModel);
            OnPropertyChanged(nameof(ConfigFile), beforeConfigurationFile, ConfigFile);
        }
    }

    public bool IsError
    {
        get => isError;
        set
        {
            if (isError == value) return;
            var before = IsError;
            isError = value;
            OnPropertyChanged(nameof(IsError), before, IsError);
        }
    }

    public bool IsAuthenticated
    {
        get => isAuthenticated;
        set
        {
            if (isAuthenticated == value) return;
            var before = IsAuthenticated;
            isAuthenticated = value;
            OnPropertyChanged(nameof(IsAuthenticated), before, IsAuthenticated);
        }
    }

    public string Password
    {
        get => password;
        set
        {
            if (string.Equals(password, value, StringComparison.Ordinal)) return;
            var before = Password;
            password = value;
            OnPropertyChanged(nameof(Password), before, Password);
        }
    }

    public string User
    {
        get => user;
        set
        {
            if (string.Equals(user, value, StringComparison.Ordinal)) return;
            var before = User;
            user = value;
            OnPropertyChanged(nameof(User), before, User);
        }
    }

    public UserGroup LoggedInUserPermissions
    {
        get => loggedInUserPermissions;
        set
        {
            if (Equals(loggedInUserPermissions, value)) return;
            var before = LoggedInUserPermissions;
            loggedInUserPermissions = value;
            OnPropertyChanged(nameof(LoggedInUserPermissions), before, LoggedInUserPermissions);
        }
    }

    public async Task<bool> Auth(bool enableLocalMode = true)
    {
        // The target's logged-in user is cleared before any check, so an attempt that is rejected
        // or fails leaves no earlier user recorded.
        if (Instrument != null)
            Instrument.InstrumentInfo.LoggedInUser = null;
        else if (ConfigFile != null)
            ConfigFile.LoggedInUser = null;

        // Only the password is checked: null or empty fails without calling the helper.
        // TryFindResource returns null when the key is missing, which leaves ErrorMessage null.
        if (string.IsNullOrEmpty(Password))
        {
            IsError = true;
            ErrorMessage = (string)Application.Current.TryFindResource("Error_Invalid_Username_Or_Password");
            return false;
        }

        var loggedIn = await Login(enableLocalMode);

        // On failure, IsError and ErrorMessage have already been set inside Login, so only success
        // is handled here.
        if (loggedIn)
        {
            IsError = false;
            ErrorMessage = string.Empty;
        }

        if (Instrument != null)
            Instrument.InstrumentInfo.LoggedInUser = loggedIn ? User : null;
        else if (ConfigFile != null)
        {
            ConfigFile.LoggedInUser = loggedIn ? User : null;
            // On failure this copies null, because Login fails exactly when
            // LoggedInUserPermissions is null.
            ConfigFile.LoggedInUserPermissions = LoggedInUserPermissions;
        }

        return loggedIn;
    }

    private async Task<bool> Login(bool enableLocalMode = true)
    {
        // Reset first so that an earlier success never carries over. The outcome depends only on
        // whether a permission group comes back.
        IsAuthenticated = false;
        // On the config-file path this stays null, because that helper overload returns only the
        // permission group.
        GalriNorLoginResult? result = null;
        if (Instrument != null)
        {
            (result, var perms) = await GalriNorPermissionLevelHelper.LoginAndGetPermissionLevel(Instrument, User, Password);
            LoggedInUserPermissions = perms;
        }
        else if (ConfigFile != null)
        {
            LoggedInUserPermissions = GalriNorPermissionLevelHelper.LoginAndGetPermissionLevel(ConfigFile, User, Password);
        }

        // A null group means failure whatever result holds; result only chooses the message. For
        // example, InstrumentNotIdle shows the busy message. Any failure without a result,
        // including every config-file failure, shows the communication-failure message.
        if (LoggedInUserPermissions == null)
        {
            IsError = true;
            if (result != null)
                switch (result.Value)
                {
                    case GalriNorLoginResult.IncorrectUsernameOrPassword:
                        ErrorMessage = (string)Application.Current.TryFindResource("Error_Invalid_Username_Or_Password");
                        break;
                    case GalriNorLoginResult.ExistingUserAlreadyLoggedIn:
                        ErrorMessage = (string)Application.Current.TryFindResource("Error_Existing_User_Already_Logged_In");
                        break;
                    case GalriNorLoginResult.InstrumentNotIdle:
                        ErrorMessage = (string)Application.Current.TryFindResource("Message_Instrument_Busy");
                        break;
                    default:
                        ErrorMessage = (string)Application.Current.TryFindResource("Error_Instrument_Communication_Failure");
                        break;
                }
            else
                ErrorMessage = (string)Application.Current.TryFindResource("Error_Instrument_Communication_Failure");
        }
        else
            IsAuthenticated = true;
        return IsAuthenticated;
    }

    protected void RaisePropertyChanged(string propertyName)
    {
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }

    protected void OnPropertyChanged(string propertyName, object before, object after)
    {
        // As in the importer view model, the interceptor receives the name, the old and new
        // values, and a delegate that raises PropertyChanged.
        PropertyChangedNotificationInterceptor.Intercept(this, () => RaisePropertyChanged(propertyName), propertyName, before, after);
    }
}
