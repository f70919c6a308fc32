/*
 * Wraps a BrivaTia v200 User for editing: each property reads and writes straight through to the
 * wrapped object and raises change notifications, including for dependent properties such as
 * PasswordIsChangeable. GetValidators maps property names to validators, each paired with a bool
 * that ViewValidator combines into ViewIsValid. The sibling user list on the IGalriNorViewModel is
 * consulted to keep usernames unique and to stop the last local administrator from being demoted.
 * Password and PasswordConfirmation are held here and only written into the User once
 * PasswordValidator passes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BrivaTia.v200;
using BrivaTia.v200.Concretes;
using QuaveTix.Authentication;
using QuaveTix.Controls;
using QuaveTix.Helpers;

namespace QuaveTix.ViewModels.Users
{
    public class UserViewModelV200 : ValidationViewModel, IUserViewModel
    {
        /// <summary>
        /// May be null; then the uniqueness and last-admin checks see no other users, and the
        /// admin-demotion guard never triggers because enableUsers falls back to false.
        /// </summary>
        private readonly IGalriNorViewModel galriNorViewModel;
        /// <summary>
        /// Set from outside; it gates PasswordIsChangeable.
        /// </summary>
        private bool isLoggedInUser;
        /// <summary>
        /// Form input kept only in this view model until PasswordValidator copies a valid password
        /// into User.
        /// </summary>
        private string password;
        private string passwordConfirmation;
        /// <summary>
        /// When true, PasswordValidator additionally requires
        /// AuthenticationService.IsPasswordComplex to accept the password.
        /// </summary>
        private bool requireComplexPassword;
        /// <summary>
        /// Reserved name: UsernameValidator rejects it in any letter case.
        /// </summary>
        public const string SystemUser = "admin";
        private BrivaTia.v200.Concretes.User user;

        public UserViewModelV200(BrivaTia.v200.Concretes.User user, IGalriNorViewModel galriNorViewModel)
        {
            // A null user is replaced by a freshly constructed User with preset field values, so
            // User is non-null after construction and the setters dereference it without checks.
            User = user ?? new BrivaTia.v200.Concretes.User(null, null, null, 3, null, null, null, "", "", null, null, null, "userGenerated");

            this.galriNorViewModel = galriNorViewModel;
        }

        public string AccountType
        {
            get
            {
                return User?.accountType;
            }
            set
            {
                if (string.Equals(AccountType, value, StringComparison.Ordinal))
                {
                    return;
                }

                // PasswordIsChangeable depends on AccountType, so it is announced as well.
                User.accountType = value;

                OnPropertyChanged();
                OnPropertyChanged(nameof(PasswordIsChangeable));
            }
        }

        public string Email
        {
            get
            {
                // The stored email is converted with ToString; a missing User or email yields
                // null.
                return User?.email?.ToString();
            }
            set
            {
                if (string.Equals(Email, value, StringComparison.Ordinal))
                {
                    return;
                }

                User.email = value;

                OnPropertyChanged();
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

                // Reading the name attaches an empty Name when none exists, so even a getter call
                // mutates the wrapped User.
                if (User.name == null)
                {
                    User.name = new Name();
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
                    User.name = new Name();
                }

                User.name.first = value;

                OnPropertyChanged();
            }
        }

        public bool IsLocalAdmin
        {
            get
            {
                if (User == null)
                {
                    return false;
                }

                // True only for an admin whose accountType is exactly "local" (ordinal,
                // case-sensitive); a null accountType counts as false.
                if (User.admin)
                {
                    return User.accountType?.Equals("local") ?? false;
                }

                return false;
            }
        }

        public bool IsLoggedInUser
        {
            get
            {
                return isLoggedInUser;
            }
            set
            {
                if (isLoggedInUser == value)
                {
                    return;
                }

                isLoggedInUser = value;

                OnPropertyChanged();
                // PasswordIsChangeable depends on this flag, so it is announced too.
                OnPropertyChanged(nameof(PasswordIsChangeable));
            }
        }

        public bool RequireComplexPassword
        {
            get => requireComplexPassword;
            set
            {
                if (requireComplexPassword == value)
                {
                    return;
                }
                // Unlike the surrounding setters, this one passes before and after values
                // explicitly.
                var before = RequireComplexPassword;

                requireComplexPassword = value;

                var after = RequireComplexPassword;

                OnPropertyChanged(nameof(RequireComplexPassword), before, after);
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
                    User.name = new Name();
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
                    User.name = new Name();
                }

                User.name.last = value;

                OnPropertyChanged();
            }
        }

        public int Level
        {
            get
            {
                return User?.level ?? 0;
            }
            set
            {
                // Blocks demoting the last local administrator: all of these must hold — the new
                // level is not the administrator level, the current one is, the account is
                // "local", no other user in the list is a local admin, and user accounts are
                // enabled in settings. Example: the only local admin moved to a lower level shows
                // the dialog instead. Every entry in Users is cast to UserViewModelV200, so the
                // list must hold only this type.
                if (value != UserLevel.UserLevelAdministrator.Level && Level == UserLevel.UserLevelAdministrator.Level && AccountType == "local" &&
                    galriNorViewModel?.Users?.FirstOrDefault(u => u != this && ((UserViewModelV200) u).IsLocalAdmin) == null && (galriNorViewModel?.Settings?.authenticationParam?.enableUsers ?? false))
                {
                    // Shows the error overlay; User.level keeps its old value.
                    new ConfirmationDialog { MessageText = (string) System.Windows.Application.Current.TryFindResource("Message_Error_Delete_All_Local_Admins") }.ShowConfirmationDialogOverlay();
                }
                else
                {
                    User.level = value;
                    // The admin flag is kept in step with level, then SetPermissions recalculates
                    // the user's permissions from the new values.
                    User.admin = value == UserLevel.UserLevelAdministrator.Level;
                    User.SetPermissions();
                }

                // Raised on both branches so a bound control that already shows a rejected value
                // re-reads Level and reverts.
                OnPropertyChanged();
            }
        }

        public string Password
        {
            get
            {
                return password;
            }
            set
            {
                if (string.Equals(password, value, StringComparison.Ordinal))
                {
                    return;
                }

                password = value;

                // Both password fields share PasswordValidator, so a change to either also
                // announces the other so its binding refreshes.
                OnPropertyChanged();
                OnPropertyChanged(nameof(PasswordConfirmation));
            }
        }

        public string PasswordConfirmation
        {
            get
            {
                return passwordConfirmation;
            }
            set
            {
                if (string.Equals(passwordConfirmation, value, StringComparison.Ordinal))
                {
                    return;
                }

                passwordConfirmation = value;

                OnPropertyChanged();
                OnPropertyChanged(nameof(Password));
            }
        }

        public bool PasswordIsChangeable
        {
            get
            {
                // Only the logged-in user's own local account can change its password; the
                // comparison is case-sensitive and short-circuits when IsLoggedInUser is false.
                return IsLoggedInUser && AccountType.Equals("local");
            }
        }

        public BrivaTia.v200.Concretes.User User
        {
            get
            {
                return user;
            }
            protected set
            {
                if (Equals(user, value))
                {
                    return;
                }

                // Every dependent value is captured before the swap so each notification carries
                // the old user's value; reading FirstName and LastName here may attach an empty
                // Name to the old user.
                var before = User;
                var userNumberBefore = UserNumber;
                var usernameBefore = Username;
                var levelBefore = Level;
                var lastNameBefore = LastName;
                var isLocalAdminBefore = IsLocalAdmin;
                var firstNameBefore = FirstName;
                var emailBefore = Email;
                var passwordIsChangeableBefore = PasswordIsChangeable;
                var accountTypeBefore = AccountType;

                user = value;

                // Dependent properties are announced first and User itself last, each with its own
                // before and after values.
                OnPropertyChanged(nameof(AccountType), accountTypeBefore, AccountType);
                OnPropertyChanged(nameof(PasswordIsChangeable), passwordIsChangeableBefore, PasswordIsChangeable);
                OnPropertyChanged(nameof(Email), emailBefore, Email);
                OnPropertyChanged(nameof(FirstName), firstNameBefore, FirstName);
                OnPropertyChanged(nameof(IsLocalAdmin), isLocalAdminBefore, IsLocalAdmin);
                OnPropertyChanged(nameof(LastName), lastNameBefore, LastName);
                OnPropertyChanged(nameof(Level), levelBefore, Level);
                OnPropertyChanged(nameof(Username), usernameBefore, Username);
                OnPropertyChanged(nameof(UserNumber), userNumberBefore, UserNumber);

                var after = User;

                OnPropertyChanged(nameof(User), before, after);
            }
        }

        public string Username
        {
            get
            {
                return User?.username;
            }
            set
            {
                if (string.Equals(Username, value, StringComparison.Ordinal))
                {
                    return;
                }

                User.username = value;

                OnPropertyChanged();
            }
        }

        public int? UserNumber
        {
            get
            {
                return User?.userNumber;
            }
            protected set
            {
                // Nullable.Equals treats two nulls as equal, so null to null is a no-op.
                if (Nullable.Equals(UserNumber, value))
                {
                    return;
                }

                var before = UserNumber;

                User.userNumber = value;

                var after = UserNumber;

                OnPropertyChanged(nameof(UserNumber), before, after);
            }
        }

        public bool SetPassword(string newPassword, bool updateSalt = false)
        {
            // Delegates to GalriNorPasswords, passing updateSalt through; the bool returned is
            // whatever that helper reports.
            return GalriNorPasswords.SetPassword(User, newPassword, updateSalt);
        }

        protected string EmailValidator()
        {
            // Always returns empty, so Email never reports an error.
            var error = string.Empty;

            return error;
        }

        protected string FirstNameValidator()
        {
            var error = string.Empty;

            if (string.IsNullOrEmpty(FirstName))
            {
                error = (string) System.Windows.Application.Current.TryFindResource("Validation_First_Name_Missing");
            }
            else if (FirstName == "First")
            {
                error = (string) System.Windows.Application.Current.TryFindResource("Validation_Invalid_First_Name");
            }

            return error;
        }

        protected override Dictionary<string, KeyValuePairMutable<bool, Func<string>>> GetValidators()
        {
            // Each key names the property it validates; the bool starts true and is the flag
            // ViewValidator reads as that entry's validity. Password and PasswordConfirmation
            // share PasswordValidator, and AccountType reuses LevelValidator so a change of
            // account type re-checks the level.
            return new Dictionary<string, KeyValuePairMutable<bool, Func<string>>>
            {
                {
                    "Username", new KeyValuePairMutable<bool, Func<string>>(true, UsernameValidator)
                },
                {
                    "Email", new KeyValuePairMutable<bool, Func<string>>(true, EmailValidator)
                },
                {
                    "Password", new KeyValuePairMutable<bool, Func<string>>(true, PasswordValidator)
                },
                {
                    "PasswordConfirmation", new KeyValuePairMutable<bool, Func<string>>(true, PasswordValidator)
                },
                {
                    "Level", new KeyValuePairMutable<bool, Func<string>>(true, LevelValidator)
                },
                {
                    "AccountType", new KeyValuePairMutable<bool, Func<string>>(true, LevelValidator)
                },
                {
                    "FirstName", new KeyValuePairMutable<bool, Func<string>>(true, FirstNameValidator)
                },
                {
                    "LastName", new KeyValuePairMutable<bool, Func<string>>(true, LastNameValidator)
                },
                {
                    "ViewIsValid", new KeyValuePairMutable<bool, Func<string>>(true, ViewValidator)
                }
            };
        }

        protected string LastNameValidator()
        {
            var error = string.Empty;

            // Empty or null gives the missing-name message; the literal "Last" gives the
            // invalid-name message.
            if (string.IsNullOrEmpty(LastName))
            {
                error = (string) System.Windows.Application.Current.TryFindResource("Validation_Last_Name_Missing");
            }
            else if (LastName == "Last")
            {
                error = (string) System.Windows.Application.Current.TryFindResource("Validation_Invalid_Last_Name");
            }

            return error;
        }

        protected string LevelValidator()
        {
            // Valid only when Level equals the Level of some entry in UserLevel.UserLevels; the 0
            // returned for a missing User passes only if such an entry exists.
            if (UserLevel.UserLevels.Any(userLevel => userLevel.Level == Level))
            {
                return string.Empty;
            }

            return (string) System.Windows.Application.Current.TryFindResource("Validation_Invalid_User_Level");
        }

        protected string PasswordValidator()
        {
            var error = string.Empty;

            // Checks run in order and the first failure wins: both fields empty, then mismatch
            // (one empty and one filled counts as mismatch), then a first character that is not a
            // letter or digit, then complexity when required. Example: "abc" and "abd" stop at the
            // mismatch message.
            if (string.IsNullOrEmpty(PasswordConfirmation) && string.IsNullOrEmpty(Password))
            {
                error = (string) System.Windows.Application.Current.TryFindResource("Validation_Password_Missing");
            }
            else if (Password != PasswordConfirmation)
            {
                error = (string) System.Windows.Application.Current.TryFindResource("Validation_Passwords_Not_Matching");
            }
            else if (!InputValidatedTextBox.FirstCharIsLetterOrNumber(Password))
            {
                error = (string) System.Windows.Application.Current.TryFindResource("Validation_Password_Not_Starting_With_Letter_Or_Number");
            }
            else if (RequireComplexPassword && !AuthenticationService.IsPasswordComplex(Password))
            {
                // The complexity failure joins the label and tooltip resources with CRLF into a
                // single message.
                error = (string) System.Windows.Application.Current.TryFindResource("Label_RequireComplexUserPasswords") + "\r\n" + (string) System.Windows.Application.Current.TryFindResource("Tooltip_RequireComplexUserPasswords");
            }

            // A passing check writes the password into the User, so each successful validation run
            // stores the current value.
            if (string.IsNullOrEmpty(error))
            {
                GalriNorPasswords.SetPassword(User, Password);
            }

            return error;
        }

        protected string UsernameValidator()
        {
            var error = string.Empty;

            if (string.IsNullOrEmpty(Username))
            {
                error = (string) System.Windows.Application.Current.TryFindResource("Validation_Username_Missing");
            }
            else if (string.Equals(Username, SystemUser, StringComparison.OrdinalIgnoreCase) || galriNorViewModel?.Users?.Where(u => string.Equals(((UserViewModelV200) u).Username, Username, StringComparison.OrdinalIgnoreCase)).FirstOrDefault(u => u.UserNumber != UserNumber) != null)
            {
                error = (string) System.Windows.Application.Current.TryFindResource("Validation_Username_Not_Available");
            }

            return error;
        }

        protected override string ViewValidator()
        {
            var valid = true;

            // AD accounts skip the password flags, since their passwords are not managed here;
            // other accounts AND every flag except ViewIsValid's own.
            if (AccountType == "AD")
            {
                foreach (var error in Validators.Where(v => v.Key != "ViewIsValid" && v.Key != "Password" && v.Key != "PasswordConfirmation"))
                {
                    valid &= error.Value.Key;
                }
            }
            else
            {
                foreach (var error in Validators.Where(v => v.Key != "ViewIsValid"))
                {
                    valid &= error.Value.Key;
                }
            }

            // The combined result is stored in ViewIsValid, and the returned message is empty when
            // valid or asks to check all fields otherwise.
            ViewIsValid = valid;

            return valid ? string.Empty : (string) System.Windows.Application.Current.TryFindResource("Validation_Check_All");
        }
    }
}
