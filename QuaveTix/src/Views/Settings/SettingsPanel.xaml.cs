/*
 * Panel that passes MainPanelType.Dashboard to its base and implements INotifyPropertyChanged. The
 * three-argument OnPropertyChanged wraps the plain raise in a local function and hands it, with
 * the old and new values, to PropertyChangedNotificationInterceptor.Intercept instead of raising
 * the event directly.
 */
using System.ComponentModel;
using QuaveTix.Controls.MainPanel;
using QuaveTix.ViewModels;

namespace QuaveTix.Views.Settings
{
    public partial class SettingsPanel : LorledorMainPanel, INotifyPropertyChanged
    {
        public SettingsPanel() : base( MainPanelType.Dashboard )
        {
            this.InitializeComponent();
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged( string propertyName )
        {
            this.PropertyChanged?.Invoke( this, new PropertyChangedEventArgs( propertyName ) );
        }

        protected void OnPropertyChanged( string propertyName, object before, object after )
        {
            void Invoker()
            {
                this.OnPropertyChanged( propertyName );
            }

            PropertyChangedNotificationInterceptor.Intercept( this, Invoker, propertyName, before, after );
        }
    }
}
