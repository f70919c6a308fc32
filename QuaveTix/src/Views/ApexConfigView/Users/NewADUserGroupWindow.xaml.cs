/*
 * A dialog for entering an Active Directory group, edited through the ActiveDirectoryGroupSummary
 * set as its data context. OK closes and leaves the entered values in place. Cancel first clears
 * Name to null, which is how a cancelled entry differs from an accepted one. Property change
 * notifications are routed through the shared interceptor.
 */
namespace QuaveTix.Views.ApexConfigView.Users
{
    using System.ComponentModel;
    using System.Windows;
    using QuaveTix.Authentication;
    using QuaveTix.Controls;
    using ViewModels;
    using Telerik.Windows.Controls;
    public partial class NewADUserGroupWindow : LorledorWindow, INotifyPropertyChanged
    {
        public NewADUserGroupWindow()
        {
            InitializeComponent();
        }

        public event PropertyChangedEventHandler PropertyChanged;

        private ActiveDirectoryGroupSummary ViewModel => DataContext as ActiveDirectoryGroupSummary;

        protected void RaisePropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        protected void OnPropertyChanged(string propertyName, object before, object after)
        {
            PropertyChangedNotificationInterceptor.Intercept(this, () => RaisePropertyChanged(propertyName), propertyName, before, after);
        }

        private void OK_OnClick(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void Cancel_OnClick(object sender, RoutedEventArgs e)
        {
            // Clearing Name to null is the only mark of a cancel, since neither button sets
            // DialogResult.
            ViewModel.Name = null;
            Close();
        }
    }
}
