/*
 * Loads all users from the configuration database into a grid once when the window opens, and OK
 * closes the dialog with a true result.
 */
namespace QuaveTix.Views.ApexConfigView.Users
{
    using System.Linq;
    using System.Windows;
    using QuaveTix.Controls;
    using Database.Model;
    using Microsoft.EntityFrameworkCore;
    using Telerik.Windows.Controls;

    /// <summary>
    /// Interaction logic for AppUserSelectionWindow.xaml
    /// </summary>
    public partial class AppUserSelectionWindow : LorledorWindow
    {
        public AppUserSelectionWindow()
        {
            InitializeComponent();
            using (var dbContext = new ConfigDbContext())
            {
                // AsNoTracking with ToList fills the list before the context is disposed, so the
                // grid holds plain objects that the disposed context doesn't track.
                UsersGridView.ItemsSource = dbContext.Users.AsNoTracking().ToList();
            }
        }

        private void OkButton_OnClick(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
            Close();
        }
    }
}
