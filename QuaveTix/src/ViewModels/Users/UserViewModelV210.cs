/*
 * Wraps a BrivaTia v210 User record for editing in the WPF user-management screens. It exposes the
 * record's name, username, account type, group and password as bindable properties that write
 * straight through to the wrapped User. Each setter ignores unchanged values, then raises
 * notifications for the property and for the derived flags (IsLocalAdmin, PasswordIsChangeable,
 * CanEditUserDetails, CanEditUserGroup) it can affect. The shared galriNorViewModel supplies
 * settings, the other user view models and the user groups, so a group change updates both this
 * user's group list and the matching group's member list. The validators registered in
 * GetValidators check each field and ViewValidator combines their flags; PasswordValidator also
 * writes the hashed password onto the User once the entry passes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Windows;
using BrivaTia;
using BrivaTia.v210;
using BrivaTia.v210.Concretes;
using QuaveTix.Authentication;
using QuaveTix.Controls;
using QuaveTix.Helpers;


namespace QuaveTix.ViewModels.Users
{
    public class UserViewModelV210 : ValidationViewModel, IUserViewModel
    {
        /// <summary>
        /// Reserved name: UsernameValidator rejects it in any letter case, so no edited user can
        /// take it.
        /// </summary>
        public const string SystemUser = "admin";
        private readonly GalriNorViewModelBase galriNorViewModel;
        private bool isLoggedInUser;
        private string password;
        private string passwordConfirmation;
        /// <summary>
        /// Hash and salt the User had when this view model was built. PasswordValidator hashes a
        /// new entry with the old salt and compares it with this hash to detect reuse; both stay
        /// null for a newly created user, which skips that check.
        /// </summary>
        private string previousHashedPassword;
        private string previousPasswordSalt;
        private bool requireComplexPassword;
        private bool requireChangedPassword;
        private User user;


        public UserViewModelV210(User user, GalriNorViewModelBase galriNorViewModel)
        {
            // A null user is replaced by an empty User, so the wrapped User is set from
            // construction on; only a supplied user has its stored hash and salt captured.
            if (user == null)
            {
                user = new User();
            }
            else
            {
                previousHashedPassword = user.password;
                previousPasswordSalt = user.salt;
            }

            // Assigned through the property so the snapshot-and-notify logic in the User setter
            // runs; galriNorViewModel is still null at that point, so CanEditUserDetails evaluates
            // there without settings and returns true.
            User = user;
            this.galriNorViewModel = galriNorViewModel;
        }


        public string AccountType
        {
            get => User?.accountType;
            set
            {
                if (string.Equals(AccountType, value, StringComparison.Ordinal))
                {
                    return;
                }

                // Snapshot taken before the write so the IsLocalAdmin notification can carry old
                // and new values; switching to or from "local" flips it when the group is 0.
                var localAdminBefore = IsLocalAdmin;

                User.accountType = value;

                OnPropertyChanged(nameof(AccountType));
                OnPropertyChanged(nameof(PasswordIsChangeable));
                OnPropertyChanged(nameof(CanEditUserGroup));
                OnPropertyChanged(nameof(CanEditUserDetails));
                OnPropertyChanged(nameof(IsLocalAdmin), localAdminBefore, IsLocalAdmin);
            }
        }


        public string FirstName
        {
            get
            {
                if (User == null)
                {
                    return null;
                }

                // Reading the name lazily creates an empty Name on the User, so this getter can
                // change the wrapped record.
                if (User.name == null)
                {
                    User.name = new BrivaTia.v200.Concretes.Name();
                }

                return User.name.first;
            }
            set
            {
                if (string.Equals(FirstName, value, StringComparison.Ordinal))
                {
                    return;
                }

                if (User.name == null)
                {
                    User.name = new BrivaTia.v200.Concretes.Name();
                }

                User.name.first = value;

                OnPropertyChanged(nameof(FirstName));
            }
        }


        /// <summary>
        /// True only for group 0 (the int default) with account type exactly "local"; e.g. group 0
        /// with "AD" gives false, as does group 1 with "local".
        /// </summary>
        public bool IsLocalAdmin => UserGroup == default && AccountType?.Equals("local") == true;


        public bool IsLoggedInUser
        {
            get => isLoggedInUser;
            set
            {
                if (isLoggedInUser == value)
                {
                    return;
                }

                isLoggedInUser = value;

                OnPropertyChanged(nameof(IsLoggedInUser));
                OnPropertyChanged(nameof(PasswordIsChangeable));
                OnPropertyChanged(nameof(CanEditUserGroup));
                OnPropertyChanged(nameof(CanEditUserDetails));
            }
        }


        /// <summary>
        /// The logged-in user may edit their own details but not their own group.
        /// </summary>
        public bool CanEditUserGroup => CanEditUserDetails && !IsLoggedInUser;


        /// <summary>
        /// Details become read-only only when all three hold: account type "AD", settings carry an
        /// AuthenticationParam, and that parameter enables AD user groups. A missing view model or
        /// missing settings leaves details editable.
        /// </summary>
        public bool CanEditUserDetails => AccountType?.Equals("AD") != true ||
                                          !(galriNorViewModel?.Settings?.authenticationParam is AuthenticationParam authenticationParam) ||
                                          !authenticationParam.enableUserADGroups;


        /// <summary>
        /// PasswordValidator reads this to demand a complex password and, together with
        /// RequireChangedPassword, to reject the previous password.
        /// </summary>
        public bool RequireComplexPassword
        {
            get => requireComplexPassword;
            set
            {
                if (requireComplexPassword == value)
                {
                    return;
                }

                var valueBefore = RequireComplexPassword;

                requireComplexPassword = value;

                OnPropertyChanged(nameof(RequireComplexPassword), valueBefore, RequireComplexPassword);
            }
        }


        public bool RequireChangedPassword
        {
            get => requireChangedPassword;
            set
            {
                if (requireChangedPassword == value)
                {
                    return;
                }

                var valueBefore = RequireChangedPassword;

                requireChangedPassword = value;

                OnPropertyChanged(nameof(RequireChangedPassword), valueBefore, RequireChangedPassword);
            }
        }

        public string LastName
        {
            get
            {
                if (User == null)
                {
                    return null;
                }

                if (User.name == null)
                {
                    User.name = new BrivaTia.v200.Concretes.Name();
                }

                return User.name.last;
            }
            set
            {
                if (string.Equals(LastName, value, StringComparison.Ordinal))
                {
                    return;
                }

                if (User.name == null)
                {
                    User.name = new BrivaTia.v200.Concretes.Name();
                }

                User.name.last = value;

                OnPropertyChanged(nameof(LastName));
            }
        }


        public int UserGroup
        {
            get
            {
                // Only the first entry of the User's group list counts as the user's group; an
                // empty or missing list reads as group 1.
                if (User?.userGroup?.Any() != true)
                {
                    return 1;
                }

                return User.userGroup[0];
            }
            set
            {
                //
                // Check if user group has been changed in a potentially significant way.
                //

                if (UserGroup == value)
                {
                    return;
                }


                // Keep reference to whether user was a local administrator.
                var wasLocalAdmin = IsLocalAdmin;


                // Proceeds when the list is empty or its first entry differs from the requested
                // group.
                if (User != null && (!User.userGroup.Any() || User.userGroup[0] != value))
                {
                    //
                    // User Group is being changed.
                    // If changed from Local Administrator one needs to check that there are more than one user with the user group of Local Administrator.
                    // (only if user management has been enabled).
                    //

                    if (value != 0 && 
                        UserGroup == 0 &&
                        AccountType == "local" &&
                        galriNorViewModel?.Users?.FirstOrDefault(u => u != this && ((UserViewModelV210)u).IsLocalAdmin) == null &&
                        galriNorViewModel?.Settings?.authenticationParam?.enableUsers == true)
                    {

                        // Reached when demoting the last local admin while user management is
                        // enabled: e.g. user in group 0, "local", no other entry in Users passing
                        // IsLocalAdmin, enableUsers true, value 2. The dialog is shown and neither
                        // list is touched, so the group stays 0. The lookup casts each entry of
                        // Users to UserViewModelV210.
                        var userErrorDialog = new ConfirmationDialog
                        {
                            MessageText = (string)Application.Current.FindResource("Message_Error_Delete_All_Local_Admins")
                        };

                        userErrorDialog.ShowConfirmationDialogOverlay();
                    }

                    else
                    {
                        if (User.userGroup.Any())
                        {
                            // Membership is kept on both sides: the user number leaves the old
                            // group's member list before the group is dropped from the user's
                            // list. Single needs exactly one UserGroups entry with that number,
                            // and UserNumber must have a value for the int cast.
                            galriNorViewModel.UserGroups.Single(ug => ug.UserGroup.userGroupNumber == User.userGroup[0]).UserGroup.users.Remove((int)UserNumber);
                            User.userGroup.Remove(User.userGroup[0]);
                        }

                        // Then the user joins the new group's member list and the value is
                        // appended to the user's own list, making it the first entry when the list
                        // held at most one group.
                        galriNorViewModel.UserGroups.Single(ug => ug.UserGroup.userGroupNumber == value).UserGroup.users.Add((int)UserNumber);
                        User.userGroup.Add(value);
                    }


                    OnPropertyChanged(nameof(UserGroup));
                    OnPropertyChanged(nameof(UserGroup));
                }


                // Raised even when the change was refused, comparing against the snapshot taken
                // before the attempt.
                OnPropertyChanged(nameof(IsLocalAdmin), wasLocalAdmin, IsLocalAdmin);
            }
        }


        public string Password
        {
            get => password;
            set
            {
                if (string.Equals(password, value, StringComparison.Ordinal))
                {
                    return;
                }

                password = value;

                // Both fields are checked by the same PasswordValidator, so a change to either one
                // notifies both and re-runs the pair-level check on each.
                OnPropertyChanged(nameof(Password));
                OnPropertyChanged(nameof(PasswordConfirmation));
            }
        }


        public string PasswordConfirmation
        {
            get => passwordConfirmation;
            set
            {
                if (string.Equals(passwordConfirmation, value, StringComparison.Ordinal))
                {
                    return;
                }

                passwordConfirmation = value;

                OnPropertyChanged(nameof(PasswordConfirmation));
                OnPropertyChanged(nameof(Password));
            }
        }


        /// <summary>
        /// Only the logged-in user with a "local" account may change the password here.
        /// </summary>
        public bool PasswordIsChangeable => IsLoggedInUser && AccountType.Equals("local");


        public User User
        {
            get => user;
            protected set
            {
                if (Equals(user, value))
                {
                    return;
                }

                // Every derived value is read from the old User before the swap, so each
                // notification below carries before and after values; a new User can change all of
                // them at once.
                var accountTypeBefore = AccountType;
                var isAdminBefore = IsLocalAdmin;
                var canEditDetailsBefore = CanEditUserDetails;
                var canEditGroupBefore = CanEditUserGroup;
                var pwIsChangeableBefore = PasswordIsChangeable;

                var fNBefore = FirstName;
                var lNBefore = LastName;

                var ugBefore = UserGroup;
                var username = Username;
                var userNumber = UserNumber;

                var userBefore = User;

                user = value;

                OnPropertyChanged(nameof(AccountType), accountTypeBefore, AccountType);
                OnPropertyChanged(nameof(IsLocalAdmin), isAdminBefore, IsLocalAdmin);
                OnPropertyChanged(nameof(CanEditUserDetails), canEditDetailsBefore, CanEditUserDetails);
                OnPropertyChanged(nameof(CanEditUserGroup), canEditGroupBefore, CanEditUserGroup);
                OnPropertyChanged(nameof(PasswordIsChangeable), pwIsChangeableBefore, PasswordIsChangeable);
                OnPropertyChanged(nameof(FirstName), fNBefore, FirstName);
                OnPropertyChanged(nameof(LastName), lNBefore, LastName);
                OnPropertyChanged(nameof(UserGroup), ugBefore, UserGroup);
                OnPropertyChanged(nameof(Username), username, Username);
                OnPropertyChanged(nameof(UserNumber), userNumber, UserNumber);
                OnPropertyChanged(nameof(User), userBefore, User);
            }
        }


        public string Username
        {
            get => User?.username;
            set
            {
                if (string.Equals(Username, value, StringComparison.Ordinal))
                {
                    return;
                }

                User.username = value;

                OnPropertyChanged(nameof(Username));
            }
        }


        public int? UserNumber
        {
            get => User?.userNumber;
            protected set
            {
                // Nullable.Equals treats two nulls as equal, so setting null over an already empty
                // number raises nothing.
                if (Nullable.Equals(UserNumber, value))
                {
                    return;
                }

                var userNumberBefore = UserNumber;
                User.userNumber = value;
                OnPropertyChanged(nameof(UserNumber), userNumberBefore, UserNumber);
            }
        }


        /// <summary>
        /// Forwards to GalriNorPasswords with this view model's User; updateSalt is passed through
        /// unchanged and defaults to false.
        /// </summary>
        public bool SetPassword(string newPassword, bool updateSalt = false)
        {
            return GalriNorPasswords.SetPassword(User, newPassword, updateSalt);
        }


        /// <summary>
        /// Lets code outside the class raise a change notification for any property name, e.g.
        /// after altering the User directly.
        /// </summary>
        public void InvokePropertyChanged(string propertyName)
        {
            OnPropertyChanged(propertyName);
        }

        protected string FirstNameValidator()
        {
            var error = string.Empty;

            // An empty string means valid; a missing name and the literal placeholder "First" each
            // map to their own resource message.
            if (string.IsNullOrEmpty(FirstName))
            {
                error = (string)Application.Current.FindResource("Validation_First_Name_Missing");
            }
            else if (FirstName == "First")
            {
                error = (string)Application.Current.FindResource("Validation_Invalid_First_Name");
            }


            return error;
        }


        /// <summary>
        /// Keys match the property names and each entry starts with its flag set to true; Password
        /// and PasswordConfirmation share PasswordValidator, so both fields report the same error
        /// for the pair.
        /// </summary>
        protected override Dictionary<string, KeyValuePairMutable<bool, Func<string>>> GetValidators() =>
            new Dictionary<string, KeyValuePairMutable<bool, Func<string>>>
            {
                {"Username", new KeyValuePairMutable<bool, Func<string>>(true, UsernameValidator)},
                {"Password",new KeyValuePairMutable<bool, Func<string>>(true, PasswordValidator)},
                {"PasswordConfirmation",new KeyValuePairMutable<bool, Func<string>>(true, PasswordValidator)},
                {"FirstName", new KeyValuePairMutable<bool, Func<string>>(true, FirstNameValidator)},
                {"LastName", new KeyValuePairMutable<bool, Func<string>>(true, LastNameValidator)},
                {"ViewIsValid", new KeyValuePairMutable<bool, Func<string>>(true, ViewValidator)},
            };


        protected string LastNameValidator()
        {
            var error = string.Empty;

            // Same pattern as FirstNameValidator, with "Last" as the rejected placeholder.
            if (string.IsNullOrEmpty(LastName))
            {
                error = (string)Application.Current.FindResource("Validation_Last_Name_Missing");
            }
            else if (LastName == "Last")
            {
                error = (string)Application.Current.FindResource("Validation_Invalid_Last_Name");
            }


            return error;
        }


        protected string PasswordValidator()
        {
            var error = string.Empty;

            // Checks run in order and the first failure wins: both empty, then mismatch, then
            // leading character, then complexity, then reuse. E.g. "abc" against "abd" reports a
            // mismatch before any complexity check.
            if (string.IsNullOrEmpty(PasswordConfirmation) && string.IsNullOrEmpty(Password))
            {
                error = (string)Application.Current.TryFindResource("Validation_Password_Missing");
            }
            else if (Password != PasswordConfirmation)
            {
                error = (string)Application.Current.TryFindResource("Validation_Passwords_Not_Matching");
            }
            else if (!InputValidatedTextBox.FirstCharIsLetterOrNumber(Password))
            {
                error = (string)Application.Current.TryFindResource("Validation_Password_Not_Starting_With_Letter_Or_Number");
            }
            else if (RequireComplexPassword && !AuthenticationService.IsPasswordComplex(Password))
            {
                // The complexity message joins the label and tooltip resources for the setting
                // with a line break.
                error = (string)Application.Current.TryFindResource("Label_RequireComplexUserPasswords") + "\r\n" + (string)Application.Current.TryFindResource("Tooltip_RequireComplexUserPasswords");
            }
            else if (RequireComplexPassword||RequireChangedPassword)
            {
                // Reuse is checked only under one of the two policies and only when an old salt
                // exists: the new entry is hashed with the old salt and compared with the old
                // hash.
                if(previousPasswordSalt!=null&&previousHashedPassword==GalriNorPasswords.CreateHash(Password, previousPasswordSalt))
                {
                    error = (string)Application.Current.TryFindResource("Validation_Password_Reused");
                }
            }

            // don't commit a bad password to the uidriver model
            if (string.IsNullOrEmpty(error))
            {
                // Only a password that passed every check is hashed onto the User, keeping its
                // existing salt.
                GalriNorPasswords.SetPassword(User, Password, false);
            }

            return error;
        }

        protected string UsernameValidator()
        {
            var error = string.Empty;

            if (string.IsNullOrEmpty(Username))
            {
                error = (string)Application.Current.FindResource("Validation_Username_Missing");
            }
            else if (string.Equals(Username, SystemUser, StringComparison.OrdinalIgnoreCase) ||
                     galriNorViewModel?.Users?.Where(u => string.Equals(u.Username, Username, StringComparison.OrdinalIgnoreCase))
                                  .FirstOrDefault(u => !u.UserNumber.Equals(UserNumber)) != null)
            {
                error = (string)Application.Current.FindResource("Validation_Username_Not_Available");
            }


            return error;
        }

        protected override string ViewValidator()
        {
            var viewIsValid = true;

            // AD accounts leave passwords out of the result by skipping the Password and
            // PasswordConfirmation flags; all other accounts need every flag except ViewIsValid
            // itself to be true.
            if (AccountType == "AD")
            {
                foreach (var validator in Validators.Where(v => v.Key != "ViewIsValid" && v.Key != "Password" && v.Key != "PasswordConfirmation"))
                {
                    // With &=, a single false flag makes the whole view invalid.
                    viewIsValid &= validator.Value.Key;
                }
            }
            else
            {
                foreach (var validator in Validators.Where(v => v.Key != "ViewIsValid"))
                {
                    viewIsValid &= validator.Value.Key;
                }
            }
            

            // Stored for binding as well as returned as a message, so the flag and the "check all"
            // text stay in step.
            ViewIsValid = viewIsValid;

            return !viewIsValid ? (string)Application.Current.FindResource("Validation_Check_All") : string.Empty;
        }
    }
}
