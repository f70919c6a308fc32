/*
 * Abstract view model holding one instrument configuration in editable form: locations, groups,
 * sample plans (recipes), certifications, presets, users, permission levels and data tags, plus
 * the instrument, its settings and the validation version that decides which versioned concrete
 * types are created and serialized. Most Create methods take the next free number and a unique
 * default name, build a version-specific model and append its view model. The Delete methods
 * detach an item from everything that refers to it, and for locations, groups and permission
 * levels they also renumber the items after it. GetConfig folds the collections back into one
 * version-specific config object, which GetDataHash hashes so UnsavedChanges can compare against
 * the last saved baseline. Subclasses supply loading and saving; Initialize loads once until
 * DiscardChanges clears IsInitiated, and SaveChanges writes the audit entries to the database and
 * resets the baseline only after SaveData succeeds.
 */
using BrivaTia.Communication.AutoDiscovery;
using BrivaTia.Communication.Concretes;
using BrivaTia.v200;
using BrivaTia.v200.Concretes;
using Database.Model;
using QuaveTix.Authentication;
using QuaveTix.Controls;
using QuaveTix.Helpers;
using QuaveTix.ViewModels.ConfigFiles;
using QuaveTix.ViewModels.DataTags;
using QuaveTix.ViewModels.Groups;
using QuaveTix.ViewModels.Locations;
using QuaveTix.ViewModels.Users;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Serilog;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using System.Windows;
using BrivaTia.Communication;

namespace QuaveTix.ViewModels
{
    /// <summary>
    /// Shared base for the configuration editors, with abstract load and save hooks that subclasses
    /// provide. Each property setter below compares the new value with the stored one. It raises
    /// OnPropertyChanged with the before and after values only when they differ, so assigning an
    /// equal value raises nothing.
    /// </summary>
    public abstract class GalriNorViewModelBase : ValidationViewModel, IGalriNorViewModel
    {
        private bool _isInitiated;
        /// <summary>
        /// The attribute sets DisableChangeLogging for this property. Initialize sets the value
        /// from LoadData's result, and DiscardChanges clears it to force a reload.
        /// </summary>
        [AuditLogging(DisableChangeLogging = true)]
        public bool IsInitiated
        {
            get { return _isInitiated; }
            set
            {
                if (_isInitiated != value)
                {
                    // Read before the field is assigned so the notification carries the old value;
                    // every setter in this class follows the same pattern.
                    var before = IsInitiated;
                    _isInitiated = value;
                    OnPropertyChanged(nameof(IsInitiated), before, IsInitiated);
                }
            }
        }

        private string _loggedInUser;
        public string LoggedInUser
        {
            get { return _loggedInUser; }
            set
            {
                if (!string.Equals(_loggedInUser, value))
                {
                    var before = LoggedInUser;
                    _loggedInUser = value;
                    OnPropertyChanged(nameof(LoggedInUser), before, LoggedInUser);
                }
            }
        }

        /// <summary>
        /// The permission level of the signed-in user is typed as the v210 user group concrete,
        /// whatever the configuration version is.
        /// </summary>
        private BrivaTia.v210.Concretes.UserGroup _loggedInUserPermissions;
        public BrivaTia.v210.Concretes.UserGroup LoggedInUserPermissions
        {
            get { return _loggedInUserPermissions; }
            set
            {
                if (!Equals(_loggedInUserPermissions, value))
                {
                    var before = LoggedInUserPermissions;
                    _loggedInUserPermissions = value;
                    OnPropertyChanged(nameof(LoggedInUserPermissions), before, LoggedInUserPermissions);
                }
            }
        }

        private string _instrumentName;
        public string InstrumentName
        {
            get { return _instrumentName; }
            set
            {
                if (!string.Equals(_instrumentName, value))
                {
                    var before = InstrumentName;
                    _instrumentName = value;
                    OnPropertyChanged(nameof(InstrumentName), before, InstrumentName);
                }
            }
        }

        /// <summary>
        /// CreateCertification reads this calibration's InstrumentParam model when Type is null.
        /// When the calibration itself is null, it uses the discovered model name instead.
        /// </summary>
        private Calibration _calibration;
        public Calibration Calibration
        {
            get { return _calibration; }
            protected set
            {
                if (!Equals(_calibration, value))
                {
                    var before = Calibration;
                    _calibration = value;
                    OnPropertyChanged(nameof(Calibration), before, Calibration);
                }
            }
        }

        /// <summary>
        /// Derived from Instrument, so it has no setter of its own and is null whenever Instrument
        /// is null. The Instrument setter raises its change notification.
        /// </summary>
        public AutoDiscoverResponse InstrumentInfo => Instrument?.InstrumentInfo;

        private LocationsViewModel _locations;
        public LocationsViewModel Locations
        {
            get { return _locations; }
            protected set
            {
                if (!Equals(_locations, value))
                {
                    var before = Locations;
                    _locations = value;
                    OnPropertyChanged(nameof(Locations), before, Locations);
                }
            }
        }

        private IGalriNorInstrumentWithStandardConcretes _instrument;
        public IGalriNorInstrumentWithStandardConcretes Instrument
        {
            get { return _instrument; }
            set
            {
                if (!Equals(_instrument, value))
                {
                    // The old InstrumentInfo has to be captured before the field changes, because
                    // afterwards the derived property already reflects the new instrument.
                    // InstrumentInfo is announced first, then Instrument.
                    var beforeInfo = InstrumentInfo;
                    var before = Instrument;
                    _instrument = value;
                    OnPropertyChanged(nameof(InstrumentInfo), beforeInfo, InstrumentInfo);
                    OnPropertyChanged(nameof(Instrument), before, Instrument);
                }
            }
        }

        private ObservableCollection<RecipeViewModel> _recipes;
        public ObservableCollection<RecipeViewModel> Recipes
        {
            get { return _recipes; }
            protected set
            {
                if (!Equals(_recipes, value))
                {
                    var before = Recipes;
                    _recipes = value;
                    OnPropertyChanged(nameof(Recipes), before, Recipes);
                }
            }
        }

        private ObservableCollection<CertificationViewModel> _certifications;
        public ObservableCollection<CertificationViewModel> Certifications
        {
            get { return _certifications; }
            protected set
            {
                if (!Equals(_certifications, value))
                {
                    var before = Certifications;
                    _certifications = value;
                    OnPropertyChanged(nameof(Certifications), before, Certifications);
                }
            }
        }

        private ObservableCollection<PresetViewModel> _presets;
        public ObservableCollection<PresetViewModel> Presets
        {
            get { return _presets; }
            protected set
            {
                if (!Equals(_presets, value))
                {
                    var before = Presets;
                    _presets = value;
                    OnPropertyChanged(nameof(Presets), before, Presets);
                }
            }
        }

        private ObservableCollection<GroupViewModel> _groups;
        public ObservableCollection<GroupViewModel> Groups
        {
            get { return _groups; }
            protected set
            {
                if (!Equals(_groups, value))
                {
                    var before = Groups;
                    _groups = value;
                    OnPropertyChanged(nameof(Groups), before, Groups);
                }
            }
        }

        /// <summary>
        /// Holds locations outside any real group. CreateLocation puts new locations here, and
        /// DeleteGroup moves the deleted group's locations and certifications here.
        /// </summary>
        private GroupViewModel _noGroup;
        public GroupViewModel NoGroup
        {
            get { return _noGroup; }
            protected set
            {
                if (!Equals(_noGroup, value))
                {
                    var before = NoGroup;
                    _noGroup = value;
                    OnPropertyChanged(nameof(NoGroup), before, NoGroup);
                }
            }
        }

        /// <summary>
        /// Several methods dereference this without a null check, so it must be set before they
        /// run: the 2.02 branches of CreateRecipe and CreateCertification, CreateDataTag and
        /// DeleteDataTag. Other reads use ?. and tolerate null.
        /// </summary>
        private IInstrumentSettingsBase _settings;
        public IInstrumentSettingsBase Settings
        {
            get { return _settings; }
            set
            {
                if (!Equals(_settings, value))
                {
                    var before = Settings;
                    _settings = value;
                    OnPropertyChanged(nameof(Settings), before, Settings);
                }
            }
        }

        /// <summary>
        /// When non-null, CreateCertification uses this as the instrument model ahead of the
        /// calibration or discovered model.
        /// </summary>
        private string _type;
        public string Type
        {
            get { return _type; }
            protected set
            {
                if (!string.Equals(_type, value))
                {
                    var before = Type;
                    _type = value;
                    OnPropertyChanged(nameof(Type), before, Type);
                }
            }
        }

        /// <summary>
        /// Recomputes the full hash on every read, so each access serializes the whole
        /// configuration. While LastUpdatedHash is still null this is always true, because
        /// GetDataHash never returns null.
        /// </summary>
        public bool UnsavedChanges => GetDataHash() != LastUpdatedHash;
        /// <summary>
        /// Baseline hash. SaveChanges sets it after a successful save, and because the setter is
        /// protected, subclasses can also set it after loading.
        /// </summary>
        protected string LastUpdatedHash { get; set; }

        private ObservableCollection<IUserViewModel> _users;
        public ObservableCollection<IUserViewModel> Users
        {
            get { return _users; }
            protected set
            {
                if (!Equals(_users, value))
                {
                    var before = Users;
                    _users = value;
                    OnPropertyChanged(nameof(Users), before, Users);
                }
            }
        }

        private ObservableCollection<PermissionLevelViewModel> _userGroups;
        public ObservableCollection<PermissionLevelViewModel> UserGroups
        {
            get { return _userGroups; }
            protected set
            {
                if (!Equals(_userGroups, value))
                {
                    var before = UserGroups;
                    _userGroups = value;
                    OnPropertyChanged(nameof(UserGroups), before, UserGroups);
                }
            }
        }

        private ObservableCollection<DataTagViewModel> _dataTags;
        public ObservableCollection<DataTagViewModel> DataTags
        {
            get { return _dataTags; }
            protected set
            {
                if (!Equals(_dataTags, value))
                {
                    var before = DataTags;
                    _dataTags = value;
                    OnPropertyChanged(nameof(DataTags), before, DataTags);
                }
            }
        }

        /// <summary>
        /// CreateRecipe, CreateCertification and GetConfig switch on Validation.Version and accept
        /// only "2.00", "2.01", "2.02", "2.03", "2.4", "2.5" and "2.6". CreatePreset and
        /// CreateUserGroup compare it through IsConfigurationVersionSupported.
        /// </summary>
        private Validation _validation;
        public Validation Validation
        {
            get { return _validation; }
            protected set
            {
                if (!Equals(_validation, value))
                {
                    var before = Validation;
                    _validation = value;
                    OnPropertyChanged(nameof(Validation), before, Validation);
                }
            }
        }

        protected GalriNorViewModelBase()
        {

        }

        /// <summary>
        /// Collects property changes for the audit trail. SaveChanges calls it without a null check
        /// once SaveData succeeds, so it has to be assigned by then.
        /// </summary>
        public AuditLogger AuditLogger { get; set; }

        /// <summary>
        /// Adds a location numbered one above the current highest LocationNumber, or 1 when there
        /// are none, and places it in NoGroup. Unless updateLocationLists is false, it then
        /// refreshes every preset, certification and recipe location list. Passing false lets a
        /// caller add several locations and call UpdateLocationLists once at the end.
        /// </summary>
        public LocationViewModel CreateLocation(string locationName = null, bool updateLocationLists = true)
        {
            var max = Locations.Items.Any() ? Locations.Items.Max(location => location.LocationNumber) + 1 : 1;

            var start = max;
            // A name passed by the caller is used as given, with no uniqueness check. A generated
            // name starts at the new number and counts up until no location has it. Example:
            // numbers 1 to 3 give max 4, so "Location 0004" is tried first, and if that name is
            // taken "Location 0005" follows; the location number stays 4 either way.
            if (locationName == null)
            {
                do
                {
                    locationName = string.Format("Location {0:D4}", start++);
                } while (Locations.Items.Any(location => location.Name == locationName));
            }

            var name = locationName;
            var locationViewModel = new LocationViewModel(new Location(max)) { Name = name };
            locationViewModel.MoveToGroup(NoGroup, false);
            NoGroup.SelectedLocations.Add(locationViewModel);
            Locations.Items.Add(locationViewModel);
            if (updateLocationLists)
            {
                UpdateLocationLists();
            }

            return locationViewModel;
        }

        /// <summary>
        /// Refreshes what each preset, certification and recipe can select after the set of
        /// locations changes. Presets use UpdateAvailableLocations, while certifications and
        /// recipes re-read through GetLocations. DeleteLocation repeats these same three loops
        /// inline.
        /// </summary>
        public void UpdateLocationLists()
        {
            foreach (var preset in Presets)
            {
                preset.SelectedLocations.UpdateAvailableLocations();
            }

            foreach (var certification in Certifications)
            {
                certification.SelectedLocations.GetLocations();
            }

            foreach (var recipe in Recipes)
            {
                recipe.SelectedLocations.GetLocations();
            }
        }

        /// <summary>
        /// Creates a sample plan numbered one above the highest recipe number and appends its view
        /// model to Recipes. The plan is built with the recipe factory that matches
        /// Validation.Version. Example: recipe numbers 1 and 4 give number 5 and the first name
        /// tried is "Sample Plan 005"; gaps in the numbering are not reused.
        /// </summary>
        public RecipeViewModel CreateRecipe()
        {
            var max = Recipes.Any() ? Recipes.Max(r => r.Recipe.recipeNumber) + 1 : 1;

            var start = max;

            string displayName;
            do
            {
                displayName = string.Format("Sample Plan {0:D3}", start++);
            } while (Recipes.Any(recipe => recipe.RecipeName == displayName));

            IRecipe iRecipe;
            // Every factory receives the global channels only when Settings.channelParam.enable is
            // true, otherwise null. It also receives the first location, or null when there are
            // none. An unrecognised version throws NotSupportedException before anything is added,
            // so Recipes stays unchanged.
            switch (Validation.Version)
            {
                case "2.00":
                    iRecipe = Recipe.CreateNewEmptyRecipe(displayName, max, Settings?.channelParam?.enable == true ? Settings.channelParam.globalChannels?.ToArray() : null, Locations.Items.FirstOrDefault()?.Location);
                    break;
                case "2.01":
                    iRecipe = BrivaTia.v210.Concretes.Recipe.CreateNewEmptyRecipe(displayName, max, Settings?.channelParam?.enable == true ? Settings.channelParam.globalChannels?.ToArray() : null, Locations.Items.FirstOrDefault()?.Location);
                    break;
                // Version 2.02 uses the v210 factory and then overrides the output options. CSV
                // and PDF defaults are built with the display decimal mark, printBatch is set to
                // null and the print data-tag list is emptied. These lines dereference
                // Settings.displayParam directly.
                case "2.02":
                    var recipe = BrivaTia.v210.Concretes.Recipe.CreateNewEmptyRecipe(displayName, max, Settings?.channelParam?.enable == true ? Settings.channelParam.globalChannels?.ToArray() : null, Locations.Items.FirstOrDefault()?.Location);
                    var outputParam = recipe.outputParam;
                    outputParam.csvFormatOptions = CsvFormatOptions.CreateDefault(false, false, true, Settings.displayParam.decimalMark);
                    outputParam.pdfFormatOptions = PdfFormatOptions.CreateDefault(false, false, false, Settings.displayParam.decimalMark);
                    outputParam.printOptions.printBatch = null;
                    outputParam.printOptions.printDataTags = new ObservableCollection<PrintOptionsDataTag>();
                    iRecipe = recipe;
                    break;
                // Versions 2.03 through 2.6 share the v230 recipe factory.
                case "2.03":
                case "2.4":
                case "2.5":
                case "2.6":
                    iRecipe = BrivaTia.v230.Concretes.Recipe.CreateNewEmptyRecipe(displayName, max, Settings?.channelParam?.enable == true ? Settings.channelParam.globalChannels?.ToArray() : null, Locations.Items.FirstOrDefault()?.Location);
                    break;
                default:
                    throw new NotSupportedException();
            }

            var recipeViewModel = new RecipeViewModel(this, iRecipe);
            Recipes.Add(recipeViewModel);
            return recipeViewModel;
        }

        public CertificationViewModel CreateCertification()
        {
            // Same numbering and naming scheme as CreateRecipe, with "Certification NNN" names. A
            // per-version factory builds the certification, and 2.02 gets the same output-option
            // overrides.
            var max = Certifications.Any() ? Certifications.Max(r => r.Certification.certificationNumber) + 1 : 1;

            var start = max;

            string displayName;
            do
            {
                displayName = string.Format("Certification {0:D3}", start++);
            } while (Certifications.Any(certification => certification.CertificationName == displayName));

            ICertification iCertification;
            switch (Validation.Version)
            {
                case "2.00":
                    iCertification = Certification.CreateNewEmptyCertification(displayName, max);
                    break;
                case "2.01":
                    iCertification = BrivaTia.v210.Concretes.Certification.CreateNewEmptyCertification(displayName, max);
                    break;
                case "2.02":
                    var certification = BrivaTia.v210.Concretes.Certification.CreateNewEmptyCertification(displayName, max);
                    var outputParam = certification.outputParam;
                    outputParam.csvFormatOptions = CsvFormatOptions.CreateDefault(false, false, true, Settings.displayParam.decimalMark);
                    outputParam.pdfFormatOptions = PdfFormatOptions.CreateDefault(false, false, false, Settings.displayParam.decimalMark);
                    outputParam.printOptions.printBatch = null;
                    outputParam.printOptions.printDataTags = new ObservableCollection<PrintOptionsDataTag>();
                    iCertification = certification;
                    break;
                case "2.03":
                case "2.4":
                case "2.5":
                case "2.6":
                    iCertification = BrivaTia.v230.Concretes.Certification.CreateNewEmptyCertification(displayName, max);
                    break;
                default:
                    throw new NotSupportedException();
            }

            // The model is Type when set; otherwise it is the calibration's InstrumentParam model,
            // or the discovered model name when there is no calibration. That last case
            // dereferences Instrument, so Instrument must be non-null when both Type and
            // Calibration are null.
            var model = Type ?? (Calibration == null ? Instrument.InstrumentInfo?.ModelName : Calibration.InstrumentParam?.Model);

            var certificationViewModel = new CertificationViewModel(this, iCertification, model, false);
            Certifications.Add(certificationViewModel);
            certificationViewModel.Validator.ResetParameters();
            return certificationViewModel;
        }

        public PresetViewModel CreatePreset()
        {
            // Creates a preset numbered one above the highest preset number with the first free
            // "Preset NNN" name. Unlike recipes and certifications, it uses one Preset factory for
            // every version.
            var max = Presets.Any() ? Presets.Max(r => r.Preset.presetNumber) + 1 : 1;

            var start = max;

            string displayName;
            do
            {
                displayName = string.Format("Preset {0:D3}", start++);
            } while (Presets.Any(preset => preset.PresetName == displayName));

            // Rescaled size distribution is on only when the version compares at or above "2.03";
            // a missing version yields null and so false. Example: "2.4" passes because '4' sorts
            // after '0' in the ordinal comparison, while "2.02" does not.
            var enableRescaledSizeDistribution = IsConfigurationVersionSupported("2.03") == true;
            var newPreset = Preset.CreateNewEmptyPreset(displayName, max, Settings?.channelParam?.enable == true ? Settings.channelParam.globalChannels?.ToArray() : null, enableRescaledSizeDistribution);
            var presetViewModel = new PresetViewModel(this, newPreset, false);
            Presets.Add(presetViewModel);
            return presetViewModel;
        }

        public GroupViewModel CreateGroup()
        {
            // Creates a group numbered one above the highest GroupNumber, with the first free
            // "Group NNN" name counted from that number.
            var max = Groups.Any() ? Groups.Max(r => r.Group.GroupNumber) + 1 : 1;

            var start = max;

            string displayName;
            do
            {
                displayName = string.Format("Group {0:D3}", start++);
            } while (Groups.Any(group => group.Name == displayName));

            var groupViewModel = new GroupViewModel(Group.CreateNewEmptyGroup(displayName, max));
            Groups.Add(groupViewModel);
            return groupViewModel;
        }

        /// <summary>
        /// Adds an already built user view model and returns the same instance. For v210 users it
        /// first links both sides of the membership. The level's number goes into the user's
        /// userGroup list and the user's number into the level's users list, each only if not
        /// already present.
        /// </summary>
        public IUserViewModel CreateUser(IUserViewModel user)
        {
            if(user is UserViewModelV210 userViewModel)
            {
                // Single throws when no permission level, or more than one, carries the user's
                // UserGroup number, and UserNumber.Value throws when the number is null. In either
                // case Users.Add is never reached.
                var userGroup = UserGroups.Single(ug => ug.UserGroup.userGroupNumber == userViewModel.UserGroup);
                if (!userViewModel.User.userGroup.Contains(userGroup.UserGroup.userGroupNumber))
                    userViewModel.User.userGroup.Add(userGroup.UserGroup.userGroupNumber);

                if (!userGroup.UserGroup.users.Contains(user.UserNumber.Value))
                    userGroup.UserGroup.users.Add(user.UserNumber.Value);
            }

            Users.Add(user);
            return user;
        }

        public PermissionLevelViewModel CreateUserGroup()
        {
            // Creates a permission level numbered one above the highest userGroupNumber, with the
            // first free "Permission Level NNN" name.
            var max = UserGroups.Any() ? UserGroups.Max(ug => ug.UserGroup.userGroupNumber) + 1 : 1;

            var start = max;

            string displayName;
            do
            {
                displayName = string.Format("Permission Level {0:D3}", start++);
            } while (UserGroups.Any(ug => ug.UserGroup.name == displayName));

            // The new level takes the current priority of level 1, and level 1's priority then
            // rises by one, because postfix ++ returns the old value. Example: level 1 at priority
            // 3 gives the new level priority 3 and leaves level 1 at 4. Single throws if level 1
            // is absent.
            var priority = UserGroups.Single(ug => ug.UserGroup.userGroupNumber == 1).UserGroup.priority++;
            // Passed to the default factory; it is true only for versions at or above "2.03" under
            // ordinal comparison.
            var isVersionSupported = IsConfigurationVersionSupported("2.03") == true;
            var userGroupViewModel = new PermissionLevelViewModel(BrivaTia.v210.Concretes.UserGroup.CreateDefault(displayName, max, priority, isVersionSupported));
            UserGroups.Add(userGroupViewModel);
            return userGroupViewModel;
        }

        /// <summary>
        /// Creates a user-generated data tag, entered by barcode or keyboard and prompted post
        /// sample. It is also registered for printing when the output parameters are of the v200
        /// type.
        /// </summary>
        public DataTagViewModel CreateDataTag()
        {
            var index = 1;
            var displayName = "Data Tag 1";
            // index += 1 yields the incremented value, so the names tried run "Data Tag 1", 2, 3
            // and so on, and the lowest free number wins. Example: with tags 1 and 2 taken the
            // loop ends on "Data Tag 3"; if only 1 and 3 exist, it ends on 2.
            while (DataTags.Any(dt => dt.Name == displayName))
            {
                displayName = $"Data Tag {index += 1}";
            }

            var dataTag = new DataTag
            {
                name = displayName,
                entryType = "barcodeAndKeyboard",
                prompt = new DataTagPrompt
                {
                    when = "Post Sample"
                },
                customAnnotations = new ObservableCollection<string>(),
                type = "userGenerated"
            };

            var dataTagViewModel = new DataTagViewModel(this, dataTag);
            DataTags.Add(dataTagViewModel);

            // A disabled print entry with the tag's name is appended, keeping the print list in
            // step with DataTags. Nothing is added when printDataTags is null, and Settings is
            // dereferenced without a null check.
            if (Settings.outputParam is BrivaTia.v200.Concretes.InstrumentSettingsOutputParam outputParam)
            {
                outputParam.printOptions.printDataTags?.Add(new PrintOptionsDataTag
                {
                    enable = false,
                    name = dataTag.name
                });
            }
            return dataTagViewModel;
        }

        /// <summary>
        /// Removes the sample plan, then lets every remaining recipe and every group drop
        /// references to it. It always returns true, and the notifications run even if the recipe
        /// was not in the list.
        /// </summary>
        public bool DeleteRecipe(RecipeViewModel recipe)
        {
            Recipes.Remove(recipe);
            foreach (var r in Recipes)
            {
                r.RecipeDeleted(recipe);
            }

            foreach (var group in Groups)
            {
                group.RecipeDeleted(recipe);
            }
            return true;
        }

        /// <summary>
        /// Same steps as DeleteRecipe for a certification: remove it, then notify the remaining
        /// certifications and all groups. It always returns true.
        /// </summary>
        public bool DeleteCertification(CertificationViewModel certification)
        {
            Certifications.Remove(certification);
            foreach (var c in Certifications)
            {
                c.CertificationDeleted(certification);
            }

            foreach (var group in Groups)
            {
                group.CertificationDeleted(certification);
            }

            return true;
        }

        /// <summary>
        /// Removes the preset, lets the remaining presets and the locations drop references to it,
        /// refreshes each preset's available locations and finally notifies recipes. The refresh
        /// sits after Locations.PresetDeleted so it reads the location state as that call left it.
        /// </summary>
        public bool DeletePreset(PresetViewModel preset)
        {
            Presets.Remove(preset);
            foreach (var p in Presets)
            {
                p.PresetDeleted(preset);
            }

            Locations.PresetDeleted(preset);
            foreach (var p in Presets)
            {
                p.SelectedLocations.UpdateAvailableLocations();
            }

            foreach (var r in Recipes)
            {
                r.PresetDeleted(preset);
            }

            return true;
        }

        /// <summary>
        /// Empties the group into NoGroup before removing it. Certifications whose SelectedGroup is
        /// this group move to NoGroup, and so does each of its locations.
        /// </summary>
        public bool DeleteGroup(GroupViewModel group)
        {
            foreach (var certification in Certifications)
            {
                if (certification.SelectedGroup == group)
                {
                    certification.MoveToNoGroup(NoGroup);
                }
            }
            // Walks a copy of SelectedLocations, since moving a location out of the group can
            // alter the list being iterated.
            foreach (var location in group.SelectedLocations.ToArray())
            {
                location.MoveToGroup(NoGroup, true);
            }
            Groups.Remove(group);
            // Closes the numbering gap by moving every group numbered above the deleted one down
            // by one. Example: with groups 1 to 4, deleting 2 turns 3 into 2 and 4 into 3. The
            // deleted group keeps its own number for the GroupDeleted calls below.
            foreach (var g in Groups.Where(r => r.GroupNumber > group.GroupNumber))
            {
                var groupNumber = g.GroupNumber;
                g.GroupNumber = groupNumber - 1;
            }

            foreach (var location in Locations.Items)
            {
                location.GroupDeleted(group);
            }

            foreach (var certification in Certifications)
            {
                certification.GroupDeleted(group);
            }

            return true;
        }

        /// <summary>
        /// Deletes a location only when no other item would be left without one; otherwise it
        /// throws an Exception with a resource message and changes nothing. It refuses if this is
        /// the last location, or the only location of any recipe, certification or group other than
        /// NoGroup.
        /// </summary>
        public bool DeleteLocation(LocationViewModel location)
        {
            if (Locations.Items.Count == 1 && Locations.Items.Single() == location)
            {
                throw new Exception(Application.Current.TryFindResource("Message_Error_Cant_Delete_Location_Because_Last_Location") as string);
            }

            // The recipe's name is formatted into the resource message; the certification and
            // group checks below do the same with their own names.
            var recipe = Recipes.FirstOrDefault(rec => rec.ContainsLocation(location) && rec.LocationCount == 1);
            if (recipe != null)
            {
                throw new Exception(string.Format(Application.Current.TryFindResource("Message_Error_Cant_Delete_Location_Because_Routine") as string, recipe.RecipeName));
            }

            var certification = Certifications.FirstOrDefault(cert => cert.ContainsLocation(location) && cert.LocationCount == 1);
            if (certification != null)
            {
                throw new Exception(string.Format(Application.Current.TryFindResource("Message_Error_Cant_Delete_Location_Because_Certification") as string, certification.CertificationName));
            }

            var group = Groups.FirstOrDefault(gr => gr.SelectedLocations.Contains(location) && gr.SelectedLocations.Count == 1 && !gr.IsNoGroup());
            if (group != null)
            {
                throw new Exception(string.Format(Application.Current.TryFindResource("Message_Error_Cant_Delete_Location_Because_Group") as string, group.Name));
            }

            // From here on the location is detached from its group and preset, from NoGroup, and
            // from every recipe and certification that contains it.
            location.Group?.RemoveLocation(location);
            location.Preset?.RemoveLocation(location);
            NoGroup.SelectedLocations.Remove(location);
            foreach (var rec in Recipes.Where(rec => rec.ContainsLocation(location)))
            {
                rec.RemoveLocation(location, false);
            }

            foreach (var cert in Certifications.Where(cert => cert.ContainsLocation(location)))
            {
                cert.RemoveLocation(location);
            }

            // Later locations shift down by one while the deleted location is still in Items; its
            // own number stays unchanged because the comparison is strict. Example: deleting 2 of
            // 1 to 4 renumbers 3 to 2 and 4 to 3.
            foreach (var rec in Locations.Items.Where(loc => loc.LocationNumber > location.LocationNumber))
            {
                rec.LocationNumber -= 1;
            }

            // Groups, recipes, certifications and presets each get a LocationDeleted call before
            // the location leaves Items.
            foreach (var gr in Groups)
            {
                gr.LocationDeleted(location);
            }

            foreach (var rec in Recipes)
            {
                rec.LocationDeleted(location);
            }

            foreach (var cert in Certifications)
            {
                cert.LocationDeleted(location);
            }

            foreach (var preset in Presets)
            {
                preset.LocationDeleted(location);
            }

            // Only after all notifications is the location removed. The three refresh loops that
            // follow are the same ones UpdateLocationLists runs, here applied to the reduced set.
            Locations.Items.Remove(location);

            foreach (var preset in Presets)
            {
                preset.SelectedLocations.UpdateAvailableLocations();
            }

            foreach (var cert in Certifications)
            {
                cert.SelectedLocations.GetLocations();
            }

            foreach (var rec in Recipes)
            {
                rec.SelectedLocations.GetLocations();
            }

            return true;
        }

        /// <summary>
        /// Removes the user and, for v210 users, takes the user's number out of the users list of
        /// the level named by UserGroup. As in CreateUser, Single throws when that level is missing
        /// or not unique. Otherwise it returns true.
        /// </summary>
        public bool DeleteUser(IUserViewModel user)
        {
            if (user is UserViewModelV210 userViewModel)
            {
                var userGroup = UserGroups.Single(ug => ug.UserGroup.userGroupNumber == userViewModel.UserGroup);
                if (userGroup.UserGroup.users.Contains(user.UserNumber.Value))
                    userGroup.UserGroup.users.Remove(user.UserNumber.Value);
            }

            Users.Remove(user);
            return true;
        }

        /// <summary>
        /// Removes a permission level and closes the gaps it leaves in both level numbers and
        /// priorities. Every user is cast to UserViewModelV210, so all entries in Users must be of
        /// that type.
        /// </summary>
        public bool DeleteUserGroup(PermissionLevelViewModel userGroup)
        {
            foreach (var u in Users.Cast<UserViewModelV210>())
            {
                // Users of the deleted level fall back to level 1.
                if (u.UserGroup == userGroup.UserGroup.userGroupNumber)
                {
                    u.UserGroup = 1;
                }

                // Only the first entry of the user's userGroup list is checked, and it is lowered
                // by one when it lies above the deleted number. This keeps it aligned with the
                // level renumbering that follows, and the list needs at least one entry.
                if (u.User.userGroup[0] > userGroup.UserGroup.userGroupNumber)
                {
                    u.User.userGroup[0]--;
                }
            }

            // Levels numbered above the deleted one move down by one. Example: with levels 1, 2
            // and 3, deleting 2 leaves 1 and 2, the old 3 now numbered 2.
            foreach (var existingUserGroup in UserGroups.Where(existingUserGroup => existingUserGroup.UserGroup.userGroupNumber > userGroup.UserGroup.userGroupNumber))
            {
                existingUserGroup.UserGroup.userGroupNumber--;
            }

            // Priorities are compacted the same way, measured against the deleted level's
            // priority.
            foreach (var existingUserGroup in UserGroups.Where(existingUserGroup => existingUserGroup.UserGroup.priority > userGroup.UserGroup.priority))
            {
                existingUserGroup.UserGroup.priority--;
            }

            UserGroups.Remove(userGroup);
            return true;
        }

        /// <summary>
        /// Removes the data tag and every output column that refers to it by name. CSV columns of
        /// type dataTag are always removed, followed by the version-specific print entries and, for
        /// v230 output parameters, the PDF columns. It always returns true.
        /// </summary>
        public bool DeleteDataTag(DataTagViewModel dataTag)
        {
            DataTags.Remove(dataTag);
            
            // Remove the nested columns from the csv format options as well.
            foreach (var csvField in Settings.outputParam.csvFormatOptions.columnFormat.Where(
                    csvField => csvField.type == "dataTag" && csvField.fieldName == dataTag.Name).ToList())
            {
                // Removing inside the loop works because the loop walks the ToList copy, not
                // columnFormat itself.
                Settings.outputParam.csvFormatOptions.columnFormat.Remove(csvField);
            }

            // At most one branch runs. v200 output parameters keep tags in printDataTags, and v230
            // ones keep them as dataTag columns in printOptions.columnFormat.
            if (Settings.outputParam is BrivaTia.v200.Concretes.InstrumentSettingsOutputParam v200OutputParam)
            {
                var prop = v200OutputParam.printOptions.printDataTags?.FirstOrDefault(pdt => pdt.name == dataTag.Name);
                if (prop != null)
                {
                    v200OutputParam.printOptions.printDataTags.Remove(prop);
                }
            }
            else if (Settings.outputParam is BrivaTia.v230.Concretes.InstrumentSettingsOutputParam v230OutputParam)
            {
                var prop = v230OutputParam.printOptions.columnFormat?.FirstOrDefault(c => c.type == "dataTag" && c.fieldName == dataTag.Name); 
                if (prop != null)
                {
                    v230OutputParam.printOptions.columnFormat.Remove(prop);
                }
                
                // Remove the nested columns from the pdf format options as well.
                foreach (var csvField in v230OutputParam.pdfFormatOptions.columnFormat.Where(
                                             csvField => csvField.type == "dataTag" && csvField.fieldName == dataTag.Name).ToList())
                {
                    // Same copy-then-remove pattern as the CSV loop above.
                    v230OutputParam.pdfFormatOptions.columnFormat.Remove(csvField);
                }
            }
            return true;
        }

        /// <summary>
        /// Drops the edits by clearing IsInitiated, which lets Initialize skip its early return and
        /// call LoadData again. The result comes from Initialize.
        /// </summary>
        public async Task<bool> DiscardChanges()
        {
            IsInitiated = false;
            return await Initialize();
        }

        /// <summary>
        /// Assembles the collections into the config type for Validation.Version; GetDataHash
        /// serializes this object. Null collections become empty ones, and groups for which
        /// IsNoGroup() is true are left out. Each item is cast to the version's concrete type, so a
        /// mismatched item throws InvalidCastException. An unrecognised version returns null.
        /// </summary>
        public IInstrumentConfigWithName GetConfig()
        {
            IInstrumentConfigWithName newConfig = null;
            switch (Validation.Version)
            {
                case "2.00":
                    // 2.00 carries no user groups or data tags and casts users to
                    // UserViewModelV200; every later version casts them to UserViewModelV210.
                    newConfig = new InstrumentConfig
                    {
                        Recipes = new ObservableCollection<Recipe>((Recipes?.Select(r => (Recipe)r.Recipe)) ?? new ObservableCollection<Recipe>()),
                        Certifications = new ObservableCollection<Certification>((Certifications?.Select(c => (Certification)c.Certification)) ?? new ObservableCollection<Certification>()),
                        Presets = new ObservableCollection<Preset>(Presets?.Select(p => p.Preset) ?? new ObservableCollection<Preset>()),
                        Groups = new ObservableCollection<Group>((Groups?.Where(g => !g.IsNoGroup())
                            .Select(g => g.Group)) ?? new ObservableCollection<Group>()),
                        Users = new ObservableCollection<BrivaTia.v200.Concretes.User>((Users?.Select(u => ((UserViewModelV200)u).User)) ?? new ObservableCollection<BrivaTia.v200.Concretes.User>()),
                        Locations = new ObservableCollection<Location>(Locations?.GetLocations() ?? new ObservableCollection<Location>()),
                        Validation = Validation,
                        ConfigName = string.Empty,
                        Settings = Settings
                    };
                    break;
                case "2.01":
                    newConfig = new BrivaTia.v210.Concretes.InstrumentConfig
                    {
                        Recipes = new ObservableCollection<BrivaTia.v210.Concretes.Recipe>((Recipes?.Select(r => (BrivaTia.v210.Concretes.Recipe)r.Recipe)) ?? new ObservableCollection<BrivaTia.v210.Concretes.Recipe>()),
                        Certifications = new ObservableCollection<BrivaTia.v210.Concretes.Certification>((Certifications?.Select(c => (BrivaTia.v210.Concretes.Certification)c.Certification)) ?? new ObservableCollection<BrivaTia.v210.Concretes.Certification>()),
                        Presets = new ObservableCollection<Preset>(Presets?.Select(p => p.Preset) ?? new ObservableCollection<Preset>()),
                        Groups = new ObservableCollection<Group>((Groups?.Where(g => !g.IsNoGroup())
                            .Select(g => g.Group)) ?? new ObservableCollection<Group>()),
                        Users = new ObservableCollection<BrivaTia.v210.Concretes.User>((Users?.Select(u => ((UserViewModelV210)u).User)) ?? new ObservableCollection<BrivaTia.v210.Concretes.User>()),
                        UserGroups = new ObservableCollection<BrivaTia.v210.Concretes.UserGroup>((UserGroups?.Select(ug => ug.UserGroup)) ?? new ObservableCollection<BrivaTia.v210.Concretes.UserGroup>()),
                        Locations = new ObservableCollection<Location>(Locations?.GetLocations() ?? new ObservableCollection<Location>()),
                        Validation = Validation,
                        ConfigName = string.Empty,
                        Settings = Settings
                    };
                    break;
                case "2.02":
                    // From 2.02 on the config also carries DataTags. 2.03 and later switch recipes
                    // and certifications to the v230 types, while users and user groups stay v210.
                    newConfig = new BrivaTia.v220.Concretes.InstrumentConfig
                    {
                        Recipes = new ObservableCollection<BrivaTia.v210.Concretes.Recipe>((Recipes?.Select(r => (BrivaTia.v210.Concretes.Recipe)r.Recipe)) ?? new ObservableCollection<BrivaTia.v210.Concretes.Recipe>()),
                        Certifications = new ObservableCollection<BrivaTia.v210.Concretes.Certification>((Certifications?.Select(c => (BrivaTia.v210.Concretes.Certification)c.Certification)) ?? new ObservableCollection<BrivaTia.v210.Concretes.Certification>()),
                        Presets = new ObservableCollection<Preset>(Presets?.Select(p => p.Preset) ?? new ObservableCollection<Preset>()),
                        Groups = new ObservableCollection<Group>((Groups?.Where(g => !g.IsNoGroup())
                            .Select(g => g.Group)) ?? new ObservableCollection<Group>()),
                        Users = new ObservableCollection<BrivaTia.v210.Concretes.User>((Users?.Select(u => ((UserViewModelV210)u).User)) ?? new ObservableCollection<BrivaTia.v210.Concretes.User>()),
                        UserGroups = new ObservableCollection<BrivaTia.v210.Concretes.UserGroup>((UserGroups?.Select(ug => ug.UserGroup)) ?? new ObservableCollection<BrivaTia.v210.Concretes.UserGroup>()),
                        DataTags = new ObservableCollection<DataTag>((DataTags?.Select(dt => dt.DataTag)) ?? new ObservableCollection<DataTag>()),
                        Locations = new ObservableCollection<Location>(Locations?.GetLocations() ?? new ObservableCollection<Location>()),
                        Validation = Validation,
                        ConfigName = string.Empty,
                        Settings = Settings
                    };
                    break;
                case "2.03":
                    newConfig = new BrivaTia.v230.Concretes.InstrumentConfig()
                    {
                        Recipes = new ObservableCollection<BrivaTia.v230.Concretes.Recipe>(Recipes?.Select(r => (BrivaTia.v230.Concretes.Recipe)r.Recipe) ?? new ObservableCollection<BrivaTia.v230.Concretes.Recipe>()),
                        Certifications = new ObservableCollection<BrivaTia.v230.Concretes.Certification>(Certifications?.Select(c => (BrivaTia.v230.Concretes.Certification)c.Certification) ?? new ObservableCollection<BrivaTia.v230.Concretes.Certification>()),
                        Presets = new ObservableCollection<Preset>(Presets?.Select(p => p.Preset) ?? new ObservableCollection<Preset>()),
                        Groups = new ObservableCollection<Group>(Groups?.Where(g => !g.IsNoGroup()).Select(g => g.Group) ?? new ObservableCollection<Group>()),
                        Users = new ObservableCollection<BrivaTia.v210.Concretes.User>(Users?.Select(u => ((UserViewModelV210)u).User) ?? new ObservableCollection<BrivaTia.v210.Concretes.User>()),
                        UserGroups = new ObservableCollection<BrivaTia.v210.Concretes.UserGroup>(UserGroups?.Select(ug => ug.UserGroup) ?? new ObservableCollection<BrivaTia.v210.Concretes.UserGroup>()),
                        DataTags = new ObservableCollection<DataTag>(DataTags?.Select(dt => dt.DataTag) ?? new ObservableCollection<DataTag>()),
                        Locations = new ObservableCollection<Location>(Locations?.GetLocations() ?? new ObservableCollection<Location>()),
                        Validation = Validation,
                        ConfigName = string.Empty,
                        Settings = Settings
                    };
                    break;
                case "2.4":
                    newConfig = new BrivaTia.v240.Concretes.InstrumentConfig()
                    {
                        Recipes = new ObservableCollection<BrivaTia.v230.Concretes.Recipe>(Recipes?.Select(r => (BrivaTia.v230.Concretes.Recipe)r.Recipe) ?? new ObservableCollection<BrivaTia.v230.Concretes.Recipe>()),
                        Certifications = new ObservableCollection<BrivaTia.v230.Concretes.Certification>(Certifications?.Select(c => (BrivaTia.v230.Concretes.Certification)c.Certification) ?? new ObservableCollection<BrivaTia.v230.Concretes.Certification>()),
                        Presets = new ObservableCollection<Preset>(Presets?.Select(p => p.Preset) ?? new ObservableCollection<Preset>()),
                        Groups = new ObservableCollection<Group>(Groups?.Where(g => !g.IsNoGroup()).Select(g => g.Group) ?? new ObservableCollection<Group>()),
                        Users = new ObservableCollection<BrivaTia.v210.Concretes.User>(Users?.Select(u => ((UserViewModelV210)u).User) ?? new ObservableCollection<BrivaTia.v210.Concretes.User>()),
                        UserGroups = new ObservableCollection<BrivaTia.v210.Concretes.UserGroup>(UserGroups?.Select(ug => ug.UserGroup) ?? new ObservableCollection<BrivaTia.v210.Concretes.UserGroup>()),
                        DataTags = new ObservableCollection<DataTag>(DataTags?.Select(dt => dt.DataTag) ?? new ObservableCollection<DataTag>()),
                        Locations = new ObservableCollection<Location>(Locations?.GetLocations() ?? new ObservableCollection<Location>()),
                        Validation = Validation,
                        ConfigName = string.Empty,
                        Settings = Settings
                    };
                    break;
                case "2.5":
                    newConfig = new BrivaTia.v250.Concretes.InstrumentConfig()
                    {
                        Recipes = new ObservableCollection<BrivaTia.v230.Concretes.Recipe>(Recipes?.Select(r => (BrivaTia.v230.Concretes.Recipe)r.Recipe) ?? new ObservableCollection<BrivaTia.v230.Concretes.Recipe>()),
                        Certifications = new ObservableCollection<BrivaTia.v230.Concretes.Certification>(Certifications?.Select(c => (BrivaTia.v230.Concretes.Certification)c.Certification) ?? new ObservableCollection<BrivaTia.v230.Concretes.Certification>()),
                        Presets = new ObservableCollection<Preset>(Presets?.Select(p => p.Preset) ?? new ObservableCollection<Preset>()),
                        Groups = new ObservableCollection<Group>(Groups?.Where(g => !g.IsNoGroup()).Select(g => g.Group) ?? new ObservableCollection<Group>()),
                        Users = new ObservableCollection<BrivaTia.v210.Concretes.User>(Users?.Select(u => ((UserViewModelV210)u).User) ?? new ObservableCollection<BrivaTia.v210.Concretes.User>()),
                        UserGroups = new ObservableCollection<BrivaTia.v210.Concretes.UserGroup>(UserGroups?.Select(ug => ug.UserGroup) ?? new ObservableCollection<BrivaTia.v210.Concretes.UserGroup>()),
                        DataTags = new ObservableCollection<DataTag>(DataTags?.Select(dt => dt.DataTag) ?? new ObservableCollection<DataTag>()),
                        Locations = new ObservableCollection<Location>(Locations?.GetLocations() ?? new ObservableCollection<Location>()),
                        Validation = Validation,
                        ConfigName = string.Empty,
                        Settings = Settings
                    };
                    break;
                case "2.6":
                    newConfig = new BrivaTia.v260.Concretes.InstrumentConfig()
                    {
                        Recipes = new ObservableCollection<BrivaTia.v230.Concretes.Recipe>(Recipes?.Select(r => (BrivaTia.v230.Concretes.Recipe)r.Recipe) ?? new ObservableCollection<BrivaTia.v230.Concretes.Recipe>()),
                        Certifications = new ObservableCollection<BrivaTia.v230.Concretes.Certification>(Certifications?.Select(c => (BrivaTia.v230.Concretes.Certification)c.Certification) ?? new ObservableCollection<BrivaTia.v230.Concretes.Certification>()),
                        Presets = new ObservableCollection<Preset>(Presets?.Select(p => p.Preset) ?? new ObservableCollection<Preset>()),
                        Groups = new ObservableCollection<Group>(Groups?.Where(g => !g.IsNoGroup()).Select(g => g.Group) ?? new ObservableCollection<Group>()),
                        Users = new ObservableCollection<BrivaTia.v210.Concretes.User>(Users?.Select(u => ((UserViewModelV210)u).User) ?? new ObservableCollection<BrivaTia.v210.Concretes.User>()),
                        UserGroups = new ObservableCollection<BrivaTia.v210.Concretes.UserGroup>(UserGroups?.Select(ug => ug.UserGroup) ?? new ObservableCollection<BrivaTia.v210.Concretes.UserGroup>()),
                        DataTags = new ObservableCollection<DataTag>(DataTags?.Select(dt => dt.DataTag) ?? new ObservableCollection<DataTag>()),
                        Locations = new ObservableCollection<Location>(Locations?.GetLocations() ?? new ObservableCollection<Location>()),
                        Validation = Validation,
                        ConfigName = string.Empty,
                        Settings = Settings
                    };
                    break;
                default:
                    return null;
            }

            // Config-file view models give the config their own name; all others keep the empty
            // ConfigName set above.
            if (this is GalriNorConfigFileViewModel config)
            {
                newConfig.ConfigName = config.Name;
            }

            return newConfig;
        }

        /// <summary>
        /// Loads data only once: while IsInitiated is true it returns true without calling
        /// LoadData.
        /// </summary>
        public virtual async Task<bool> Initialize()
        {
            var dataLoaded = false;

            if (IsInitiated)
            {
                return true;
            }

            // A throwing LoadData is logged and reported as false. A false result also leaves
            // IsInitiated false, so the next call tries again.
            try
            {
                dataLoaded = await LoadData();
            }
            catch (Exception e)
            {
                Log.Error(e, "Error initializing");
                return false;
            }

            IsInitiated = dataLoaded;
            return IsInitiated;
        }

        /// <summary>
        /// Saves through the subclass's SaveData. Only when that succeeds does it record the audit
        /// trail, reset the logger to the saved snapshot and set a new hash baseline. It returns
        /// SaveData's result either way.
        /// </summary>
        public async Task<bool> SaveChanges()
        {
            var saved = await SaveData();
            if (saved)
            {
                // The entries copied to the database below are those still in AuditLogEntries
                // after this truncation.
                AuditLogger.TruncateAtCurrentLogIndex();
                using (var ctx = new ConfigDbContext())
                {
                    var instrumentId = default(int?);
                    string configFileName = null;
                    ConfigurationType? configType = default;
                    // Entries are tied to an instrument when a serial number is known. Otherwise,
                    // for a config-file view model, they are tied to its name and configuration
                    // type; if neither applies, all three stay null.
                    if (InstrumentInfo?.SerialNumber != null)
                    {
                        var instrument = InstrumentInfo.Upsert(ctx);
                        // Saved before InstrumentId is read, so the log entries reference the
                        // stored instrument.
                        ctx.SaveChanges();
                        instrumentId = instrument.InstrumentId;
                    }
                    else if (this is GalriNorConfigFileViewModel configFile)
                    {
                        configFileName = configFile.Name;
                        configType = configFile.ConfigType;
                    }

                    // Each logged change becomes one AuditLog row, with "Recipe" replaced by
                    // "Sample Plan" in identifiers and property names. A collection change that
                    // kept its index and holds a bool on either side gets the 1-based position
                    // appended, e.g. index 2 gives " (3)". Before and After use AuditLogger's
                    // identifying value when there is one, otherwise the value's JSON, and stay
                    // null for null.
                    ctx.AuditLogs.AddRange(AuditLogger.AuditLogEntries.Select(auditLog => new AuditLog()
                    {
                        Identifier = auditLog.Identifier?.Replace(nameof(Recipe), "Sample Plan"),
                        PropertyName = auditLog.PropertyName?.Replace(nameof(Recipe), "Sample Plan") +
                            (auditLog.IsCollectionModified
                             && auditLog.CollectionIndexBefore == auditLog.CollectionIndexAfter
                             && (auditLog.Before is bool || auditLog.After is bool)
                                ? $" ({auditLog.CollectionIndexBefore + 1})"
                                : null),
                        Before = AuditLogger.GetIdentifyingPropertyValue(new AuditLogPropertyChange() { Target = auditLog.Before })
                                 ?? (auditLog.Before == null ? null : JsonConvert.SerializeObject(auditLog.Before)),
                        After = AuditLogger.GetIdentifyingPropertyValue(new AuditLogPropertyChange() { Target = auditLog.After })
                                ?? (auditLog.After == null ? null : JsonConvert.SerializeObject(auditLog.After)),
                        IsCollectionModified = auditLog.IsCollectionModified,
                        Username = AuthenticationService.Current.AuthenticatedUsername,
                        CreatedOn = auditLog.CreatedOn,
                        InstrumentId = instrumentId,
                        ConfigFileName = configFileName,
                        ConfigurationType = configType
                    }));
                    ctx.SaveChanges();
                }
                // An indeterminate progress overlay covers the window while the logger is reset on
                // a worker thread with GetDataSnapshot. The finally block hides it even if the
                // reset throws.
                var progressBar = new LorledorProgressBar() { ProgressLabel = Application.Current.TryFindResource("Label_Saving_Configuration") as string, ProgressBar = { IsIndeterminate = true } };
                TelerikRadWindowExt.ShowOverlay(progressBar);
                try
                {
                    await Task.Run(() => AuditLogger.ResetLogger(this, GetDataSnapshot));
                }
                finally
                {
                    TelerikRadWindowExt.HideOverlay(progressBar);
                }

                // The new baseline makes UnsavedChanges false until the data changes again. A
                // failed save skips all of this block, leaving the previous baseline and log
                // entries in place.
                LastUpdatedHash = GetDataHash();
            }

            return saved;
        }

        public abstract Task<bool> Close();

        protected abstract Task<Calibration> GetCalibration();
        /// <summary>
        /// Subclass hooks: LoadData feeds Initialize and SaveData feeds SaveChanges. After a save,
        /// GetDataSnapshot is handed to AuditLogger.ResetLogger.
        /// </summary>
        protected abstract Task<bool> LoadData();
        public abstract GalriNorDataSnapshot GetDataSnapshot();
        public abstract bool LoadDataSnapshot(GalriNorDataSnapshot galriNorDataSnapshot);
        protected abstract Task<InstrumentConfigResults> SaveConfig();
        protected abstract Task<bool> SaveData();

        /// <summary>
        /// Fingerprint of the current data, built from InstrumentName and the JSON of GetConfig and
        /// Settings, UTF-8 encoded and hashed with SHA-256. The 32 hash bytes are turned back into
        /// a string by UTF-8 decoding. When GetConfig returns null for an unknown version, it
        /// serializes as "null". The result is stored as LastUpdatedHash or compared with it.
        /// </summary>
        protected string GetDataHash()
        {
            var rawData = Encoding.UTF8.GetBytes(
                InstrumentName + JsonConvert.SerializeObject(GetConfig())
                               + JsonConvert.SerializeObject(Settings));
            using (var sha = new SHA256CryptoServiceProvider())
            {
                return Encoding.UTF8.GetString(sha.ComputeHash(rawData));
            }
        }

        /// <summary>
        /// Reports whether Validation.Version is at or above the given version under ordinal string
        /// comparison. It returns null when no version is known and true or false otherwise;
        /// callers test == true, so null counts as unsupported. A null argument throws
        /// ArgumentException.
        /// </summary>
        public bool? IsConfigurationVersionSupported(string lscxFileVersion)
        {
            if (lscxFileVersion == null)
                throw new ArgumentException(nameof(lscxFileVersion));

            if (Validation?.Version == null)
                return null;

            // Characters are compared one by one by code value. "2.5" against "2.03" is decided at
            // the third character, '5' against '0', and returns true; "2.02" against "2.03"
            // returns false at the last character.
            return string.CompareOrdinal(Validation.Version, lscxFileVersion) >= 0;
        }
    }
}
