/*
 * Drives the add/edit user dialog. The constructor fills the user group and account type pickers
 * and sets the username box's length and input rules from the driver validation version. When the
 * DataContext changes, validation moves from the old view model to the new one, and the permission
 * or user level pickers are shown depending on whether the model is the V210 or V200 user type.
 * Password boxes are filtered to ASCII and pushed into the view model. Choosing an AD account
 * clears the stored password and hides the boxes. OK closes with a true DialogResult only when the
 * view model reports the view valid.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Text.RegularExpressions;
using QuaveTix.ViewModels;
using QuaveTix.Controls;
using QuaveTix.ViewModels.Users;
using Telerik.Windows.Controls;

namespace QuaveTix.Views.ApexConfigView.Users
{
    /// <summary>
    /// Interaction logic for UserWindow.xaml
    /// </summary>
    public partial class UserWindow : LorledorWindow
    {
        public string WindowTitle
        {
            get
            {
                // A non-empty username means an existing user is being edited; a null User or an
                // empty name gives the add title. TryFindResource returns null when the key is
                // missing.
                if (!string.IsNullOrEmpty(User?.Username))
                {
                    return (string)TryFindResource("Window_Title_Edit_User");
                }
                return (string)TryFindResource("Header_Add_User");
            }
        }

        /// <summary>
        /// Debounce window in milliseconds used by UserFinishedTyping.
        /// </summary>
        private int changeDelay = 750;
        /// <summary>
        /// Boxed int holding the remaining debounce time in milliseconds; zero or less means no
        /// wait is running. The debounce also locks on this object.
        /// </summary>
        private object typingDelay = 0;

        public UserWindow(IGalriNorViewModel galriNorViewModel)
        {
            InitializeComponent();

            // Populate user group selector
            if (galriNorViewModel.UserGroups != null)
            {
                // Lower priority values are listed first.
                PermissionLevelComboBox.ItemsSource = galriNorViewModel.UserGroups.OrderBy(ug => ug.UserGroup.priority);
            }

            // The ItemValue strings match the AccountType cases handled in OnSelectingAccountType.
            UserTypeComboBox.ItemsSource = new[]
            {
                new { ItemName = (string)TryFindResource("User_Type_local"), ItemValue = "local" },
                new { ItemName = (string)TryFindResource("User_Type_AD"), ItemValue = "AD" }
            };

            // Username length and format rules depend on the driver version
            if (string.CompareOrdinal(galriNorViewModel.Validation.Version, "2.03") >= 0)
            {
                UsernameBox.MaxLength = 32;
            }
            else
            {
                UsernameBox.MaxLength = 16;
            }

            // The same character-wise comparison applies here: '2.4' or '2.5' select the Username
            // rule, and '2.3' keeps the rule that the first character must be a letter.
            if (string.CompareOrdinal(galriNorViewModel.Validation.Version, "2.4") >= 0)
            {
                UsernameBox.InputType = InputValidationType.Username;
            }
            else
            {
                UsernameBox.InputType = InputValidationType.UsernameFirstCharLetter;
            }

            DataContextChanged += OnDataContextChanged;
        }

        private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            var oldVm = e.OldValue as ViewModels.ValidationViewModel; 
            if (oldVm != null)
            {
                // Disable validation when the datacontext is no longer us. 
                oldVm.EnableValidation = false;
            }
            var newVm = e.NewValue as ViewModels.ValidationViewModel; 
            if (newVm != null)
            {
                // Enable validation after the datacontext is set.
                newVm.EnableValidation = true; 
            }
            // Any other model type hides both level pickers.
            var v210Visibility = e.NewValue is UserViewModelV210 ? Visibility.Visible : Visibility.Collapsed;
            var v200Visibility = e.NewValue is UserViewModelV200 ? Visibility.Visible : Visibility.Collapsed;

            PermissionLevelLabel.Visibility = v210Visibility;
            PermissionLevelComboBox.Visibility = v210Visibility;
            UserLevelLabel.Visibility = v200Visibility;
            UserLevelComboBox.Visibility = v200Visibility; 
        }

        private IUserViewModel User => DataContext as IUserViewModel; 

        private void OkButton_OnClick(object sender, RoutedEventArgs e)
        {
            // The cast requires the IUserViewModel to also be a ValidationViewModel. An invalid
            // view simply keeps the window open.
            var isValid = ((ValidationViewModel) User).ViewIsValid; 
            if (!isValid) return; 
            DialogResult = isValid;
            Close();
        }

        protected void PasswordChanged(object sender, RoutedEventArgs e)
        {
            // Code to make sure password field only accept ASCII characters
            string filteredText = System.Text.RegularExpressions.Regex.Replace(PasswordBox.Password, @"[^\u0000-\u007F]+", string.Empty);
            if (PasswordBox.Password != filteredText)
            {
                PasswordBox.Password = filteredText;
            }

            // Code to make sure confirm password field only accept ASCII characters
            filteredText = System.Text.RegularExpressions.Regex.Replace(ConfirmPasswordBox.Password, @"[^\u0000-\u007F]+", string.Empty);
            if (ConfirmPasswordBox.Password != filteredText)
            {
                ConfirmPasswordBox.Password = filteredText;
            }

            User.Password = PasswordBox.Password;
            User.PasswordConfirmation = ConfirmPasswordBox.Password;
        }

        /// <summary>
        /// Debounces typing. The first call starts a countdown from changeDelay that drops by 100
        /// every 100 ms; later calls made while it runs reset it to changeDelay and return false at
        /// once. The waiting call returns true once the count reaches zero or less, about 750 ms
        /// after the last call. Example: with calls at 0 and 300 ms, the count is 450 when the
        /// second call sets it to 750. The first call notices the change, adopts 750 and needs
        /// eight more ticks (650 … -50) before returning true.
        /// </summary>
        protected async Task<bool> UserFinishedTyping()
        {
            return await Task.Factory.StartNew(() =>
            {
                int delayWatcher = 0;
                lock (typingDelay)
                {
                    if ((int)typingDelay > 0)
                    {
                        typingDelay = changeDelay;
                        return false; 
                    }
                    typingDelay = delayWatcher = changeDelay; 
                }
                while (delayWatcher > 0)
                {
                    Thread.Sleep(100);
                    lock (typingDelay)
                    {
                        // A differing value means another call reset the countdown. Adopting it
                        // without decrementing restarts the wait from the full delay.
                        if ((int)typingDelay != delayWatcher)
                        {
                            delayWatcher = (int) typingDelay;
                            continue; 
                        }
                        typingDelay = delayWatcher = (int)typingDelay - 100;
                        // With 750 and 100 ms steps the count ends at -50, which still reads as
                        // idle to the next call's greater-than-zero test.
                        if ((int)typingDelay <= 0) return true; 
                    }
                }
                return true; 
            });
        }

        private void OnSelectingAccountType(object sender, SelectionChangedEventArgs e)
        {
            if (!(sender is RadComboBox)) return; 
            // AccountType values other than "local" and "AD" change nothing.
            switch (User.AccountType)
            {
                case "local":
                    PasswordBox.IsEnabled = true;
                    ConfirmPasswordBox.IsEnabled = true;
                    PasswordBox.Visibility = ConfirmPasswordBox.Visibility = PasswordLabel.Visibility = Visibility.Visible;
                    break;

                case "AD":
                    switch (User)
                    {
                        case UserViewModelV200 v200:
                            // This clears the password on the underlying user object; the text in
                            // the password boxes is not touched here.
                            v200.User.password = string.Empty;
                            break;
                        case UserViewModelV210 v210:
                            v210.User.password = string.Empty; 
                            break;
                        // Only the two versioned user view models are handled. Any other type
                        // throws before the password boxes are hidden.
                        default:
                            throw new NotSupportedException();
                    }

                    PasswordBox.Visibility = ConfirmPasswordBox.Visibility = PasswordLabel.Visibility = Visibility.Collapsed;
                    PasswordBox.IsEnabled = false;
                    ConfirmPasswordBox.IsEnabled = false;
                    break;
            }
        }
    }
}
