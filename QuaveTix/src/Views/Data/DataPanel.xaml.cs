/*
 * Main panel created with the dashboard panel type. Apart from loading its markup, it only offers
 * property change notification, either directly or through PropertyChangedNotificationInterceptor
 * with the old and new values.
 */
using QuaveTix.Controls.MainPanel;
using QuaveTix.ViewModels;
using QuaveTix.Views.ApexDataDownload;
using System.ComponentModel;

namespace QuaveTix.Views.Data
{
    public partial class DataPanel : LorledorMainPanel, INotifyPropertyChanged
    {
        public DataPanel() :
            base(MainPanelType.Dashboard)
        {
            InitializeComponent();
        }

        public event PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
        protected void OnPropertyChanged(string propertyName, object before, object after) =>
            PropertyChangedNotificationInterceptor.Intercept(this, () => OnPropertyChanged(propertyName), propertyName, before, after);
    }
}
