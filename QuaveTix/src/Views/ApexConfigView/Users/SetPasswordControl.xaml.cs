/*
 * Collects a new password and its confirmation in an overlay, strips non-ASCII characters from
 * both boxes on every change, and copies them to the IUserViewModel taken from DataContext. OK
 * accepts the entry only when the two boxes match and are not empty, and, if the user requires it,
 * when AuthenticationService judges the password complex. It then sets PasswordSetSuccessfully and
 * hides the overlay. Cancel hides the overlay without setting the flag. Changing the DataContext
 * turns validation off on the outgoing ValidationViewModel and on for the incoming one.
 */
using System;
using System.ComponentModel;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using QuaveTix.Authentication;
using QuaveTix.Helpers;
using QuaveTix.ViewModels;
using QuaveTix.ViewModels.Users;
using Telerik.Windows.Controls;

namespace QuaveTix.Views.ApexConfigView.Users
{
    /// <summary>
    /// Interaction logic for SetPasswordControl.xaml
    /// </summary>
    public partial class SetPasswordControl : UserControl, INotifyPropertyChanged
    {
        private bool passwordSetSuccessfully;
        public bool PasswordSetSuccessfully
        {
            get { return passwordSetSuccessfully; }
            // Arguments are evaluated left to right, so the old value is captured as the before
            // argument and the assignment in the third argument supplies after. Equal values skip
            // notification entirely.
            set { if (passwordSetSuccessfully != value) OnPropertyChanged(nameof(PasswordSetSuccessfully), passwordSetSuccessfully, passwordSetSuccessfully = value); }
        }

        public event PropertyChangedEventHandler PropertyChanged;
        private IUserViewModel User => DataContext as IUserViewModel;

        public SetPasswordControl()
        {
            InitializeComponent();
            DataContextChanged += OnDataContextChanged;
        }

        /// <summary>
        /// The regex removes each run of characters above U+007F, so 'pässwörd' becomes 'psswrd'. A
        /// box is rewritten only when something was removed, and the view model then receives the
        /// filtered text of both boxes.
        /// </summary>
        private void PasswordChanged(object sender, RoutedEventArgs e)
        {
            // Code to make sure password field only accept ASCII characters
            string filteredText = Regex.Replace(PasswordBox.Password, @"[^\u0000-\u007F]+", string.Empty);
            if (PasswordBox.Password != filteredText)
            {
                PasswordBox.Password = filteredText;
            }

            // Code to make sure confirm password field only accept ASCII characters
            filteredText = Regex.Replace(ConfirmPasswordBox.Password, @"[^\u0000-\u007F]+", string.Empty);
            if (ConfirmPasswordBox.Password != filteredText)
            {
                ConfirmPasswordBox.Password = filteredText;
            }

            User.Password = PasswordBox.Password;
            User.PasswordConfirmation = ConfirmPasswordBox.Password;
        }

        private bool PasswordEntered()
        {
            return !string.IsNullOrEmpty(PasswordBox.Password) || !string.IsNullOrEmpty(ConfirmPasswordBox.Password);
        }

        private bool PasswordIsValid()
        {
            // PasswordEntered needs only one box filled, so it is the equality check that forces
            // both to be filled: password 'a' with an empty confirmation fails here. Complexity is
            // checked only when RequireComplexPassword is true.
            return PasswordEntered() && (PasswordBox.Password == ConfirmPasswordBox.Password) && (User.RequireComplexPassword == false || AuthenticationService.IsPasswordComplex(PasswordBox.Password));
        }

        private void OkButton_OnClick(object sender, RoutedEventArgs e)
        {
            if (!PasswordIsValid())
            {    
                // Invalid input leaves the overlay open and PasswordSetSuccessfully unchanged.
                // Listeners are told only that ValidUser changed.
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("ValidUser"));
                return;
            }

            PasswordSetSuccessfully = true;
            TelerikRadWindowExt.HideOverlay(this);
        }

        private void CancelButton_OnClick(object sender, RoutedEventArgs e)
        {
            TelerikRadWindowExt.HideOverlay(this);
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
        }

        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        protected void OnPropertyChanged(string propertyName, object before, object after)
        {
            PropertyChangedNotificationInterceptor.Intercept(this, () => OnPropertyChanged(propertyName), propertyName, before, after);
        }
    }
}
