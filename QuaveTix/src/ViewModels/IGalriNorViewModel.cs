using BrivaTia.Communication;
using BrivaTia.Communication.Concretes;
using BrivaTia.v200;
using BrivaTia.v200.Concretes;
using BrivaTia.v210.Concretes;
using QuaveTix.ViewModels.DataTags;
using QuaveTix.ViewModels.Groups;
using QuaveTix.ViewModels.Locations;
using QuaveTix.ViewModels.Users;
using System.ComponentModel;
using System.Threading.Tasks;

namespace QuaveTix.ViewModels
{
    /// <summary>
    /// View model over all configurable data of one instrument context; collections are observable
    /// so bound views update as items are created or deleted.
    /// </summary>
    public interface IGalriNorViewModel : INotifyPropertyChanged
    {   
        /// <summary>
        /// Gets the name of the logged in user
        /// </summary>
        string LoggedInUser { get; }

        /// <summary>
        /// Permission group of the logged in user, used to decide which actions are offered.
        /// </summary>
        UserGroup LoggedInUserPermissions { get; }

        /// <summary>
        /// Gets the calibration information
        /// </summary>
        Calibration Calibration { get; }

        /// <summary>
        /// Validation information of the instrument, exposed alongside Calibration.
        /// </summary>
        Validation Validation { get; }

        /// <summary>
        /// Identity and address details returned when the instrument was discovered on the network.
        /// </summary>
        AutoDiscoverResponse InstrumentInfo { get; }

        /// <summary>
        /// Gets the locations
        /// </summary>
        LocationsViewModel Locations { get; }

        /// <summary>
        /// Gets the recipes
        /// </summary>
        System.Collections.ObjectModel.ObservableCollection<RecipeViewModel> Recipes { get; }

        /// <summary>
        /// Gets the certifications
        /// </summary>
        System.Collections.ObjectModel.ObservableCollection<CertificationViewModel> Certifications { get; }

        /// <summary>
        /// Gets the presets
        /// </summary>
        System.Collections.ObjectModel.ObservableCollection<PresetViewModel> Presets { get; }

        /// <summary>
        /// Gets the groups
        /// </summary>
        System.Collections.ObjectModel.ObservableCollection<GroupViewModel> Groups { get; }

        /// <summary>
        /// Gets a special group for a location without any group selected
        /// </summary>
        GroupViewModel NoGroup { get; }

        /// <summary>
        /// Gets the instrument settings
        /// </summary>
        IInstrumentSettingsBase Settings { get; }

        /// <summary>
        /// Gets a value indicating whether or not there are unsaved changes to any of the data, including locations, groups, recipes and instrument settings
        /// </summary>
        bool UnsavedChanges { get; }

        /// <summary>
        /// Gets the list of users sorted by user number
        /// </summary>
        System.Collections.ObjectModel.ObservableCollection<IUserViewModel> Users { get; }

        /// <summary>
        /// Gets the list of user groups that describe integer level permissions and that are intended to be assigned to users
        /// </summary>
        System.Collections.ObjectModel.ObservableCollection<PermissionLevelViewModel> UserGroups { get; }

        /// <summary>
        /// Gets the list of data tags
        /// </summary>
        System.Collections.ObjectModel.ObservableCollection<DataTagViewModel> DataTags { get; }

        /// <summary>
        /// Closes the context
        /// </summary>
        /// <returns></returns>
        Task<bool> Close();

        /// <summary>
        /// Creates a new location with the given name
        /// </summary>
        /// <param name="locationName"></param>
        /// <param name="updateLocationLists">Set this to false only if creating several locations in a row and when you promise to refresh the lists 
        /// afterwards
        /// </param>
        /// <returns></returns>
        LocationViewModel CreateLocation(string locationName = null, bool updateLocationLists = true);

        /// <summary>
        /// Creates and adds a new recipe
        /// </summary>
        /// <returns></returns>
        RecipeViewModel CreateRecipe();

        /// <summary>
        /// Creates and adds a new certification
        /// </summary>
        /// <returns></returns>
        CertificationViewModel CreateCertification();

        /// <summary>
        /// Creates and adds a new preset
        /// </summary>
        /// <returns></returns>
        PresetViewModel CreatePreset();

        /// <summary>
        /// Creates and adds a new group
        /// </summary>
        /// <returns></returns>
        GroupViewModel CreateGroup();

        /// <summary>
        /// Adds the specified user to the list
        /// </summary>
        /// <param name="user"></param>
        IUserViewModel CreateUser(IUserViewModel user);

        /// <summary>
        /// Creates and adds a new user group
        /// </summary>
        /// <returns></returns>
        PermissionLevelViewModel CreateUserGroup();

        /// <summary>
        /// Creates and adds a new data tag to DataTags.
        /// </summary>
        DataTagViewModel CreateDataTag();

        /// <summary>
        /// Deletes the specified location if it is not the only one
        /// </summary>
        /// <param name="location"></param>
        /// <returns></returns>
        bool DeleteLocation(LocationViewModel location);

        /// <summary>
        /// Deletes the specified recipe if it is not the only one
        /// </summary>
        /// <param name="recipe"></param>
        /// <returns></returns>
        bool DeleteRecipe(RecipeViewModel recipe);

        /// <summary>
        /// Deletes the specified certification if it is not the only one
        /// </summary>
        /// <param name="certification"></param>
        /// <returns></returns>
        bool DeleteCertification(CertificationViewModel certification);

        /// <summary>
        /// Deletes the specified preset; returns false when it is not removed.
        /// </summary>
        bool DeletePreset(PresetViewModel preset);

        /// <summary>
        /// Deletes the specified group if it is not the only one
        /// </summary>
        /// <param name="group"></param>
        /// <returns></returns>
        bool DeleteGroup(GroupViewModel group);

        /// <summary>
        /// Delete the specified user
        /// </summary>
        /// <param name="user"></param>
        /// <returns></returns>
        bool DeleteUser(IUserViewModel user);

        /// <summary>
        /// Deletes the specified user group
        /// </summary>
        /// <param name="userGroup"></param>
        /// <returns></returns>
        bool DeleteUserGroup(PermissionLevelViewModel userGroup);

        /// <summary>
        /// Deletes the specified data tag
        /// </summary>
        /// <param name="dataTag"></param>
        /// <returns></returns>
        bool DeleteDataTag(DataTagViewModel dataTag);

        /// <summary>
        /// Discards changes and reloads all data
        /// </summary>
        /// <returns></returns>
        Task<bool> DiscardChanges();

        /// <summary>
        /// Gets an observable config for the instrument based on it's current state, no matter what has been saved 
        /// or not to the database
        /// </summary>
        IInstrumentConfigWithName GetConfig();

        /// <summary>
        /// Initializes the data from the database or elsewhere if appropriate
        /// </summary>
        /// <returns>Returns true if all went well, false otherwise</returns>
        Task<bool> Initialize();

        /// <summary>
        /// Save all changes to the database or elsewhere if applicable
        /// </summary>
        /// <returns></returns>
        Task<bool> SaveChanges();

        /// <summary>
        /// Logger that records audited changes; settable so the owner can attach it after
        /// construction, so it may be null until then.
        /// </summary>
        AuditLogger AuditLogger { get; set; }
    }
}
