/*
 * Hosts a navigation menu of configuration sections and decides which of them the logged-in user
 * may see. UpdateNavMenuPermissions checks the sections in a fixed order, showing or collapsing
 * each from the user group's edit flags, where a null group means full access. It remembers the
 * first section it shows and moves the menu selection there when nothing is selected or the
 * selected section was hidden. ActivePanel is a dependency property whose setter also raises
 * PropertyChanged through an interceptor with the old and new values. The panel's data context is
 * passed on to the menu, and unloading closes the view model.
 */
namespace QuaveTix.Views.ApexConfigManager
{
    using QuaveTix.Authentication;
    using QuaveTix.Controls.MainPanel;
    using QuaveTix.ViewModels;
    using QuaveTix.ViewModels.Navigation;
    using BrivaTia.v210.Concretes;
    using System;
    using System.ComponentModel;
    using System.Linq;
    using System.Windows;
    using Telerik.Windows.Controls;

    /// <summary>
    /// Interaction logic for ApexConfigManager.xaml
    /// </summary>
    public partial class ApexConfigManager : LorledorMainPanel, INotifyPropertyChanged
    {
        /// <summary>
        /// Defaults to ConfigSelection until the setter assigns another value.
        /// </summary>
        public static readonly DependencyProperty ActivePanelProperty = DependencyProperty.Register("ActivePanel",
            typeof(MainPanelType), typeof(ApexConfigManager),
            new PropertyMetadata(MainPanelType.ConfigSelection));

        /// <summary>
        /// Initializes a new instance of the <see cref="ApexConfigManager" /> class.
        /// </summary>
        public ApexConfigManager()
            : base(MainPanelType.InstrumentConfig)
        {
            this.InitializeComponent();

            this.DataContextChanged += this.OnDataContextChanged;
            this.Unloaded += this.OnUnloaded;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Gets or sets the active panel i.e. Alarms, Logging, User etc.
        /// </summary>
        public MainPanelType ActivePanel
        {
            get => (MainPanelType)this.GetValue(ActivePanelProperty);
            set
            {
                // Setting the current value again returns early, so no change notification is
                // sent. Bindings and direct SetValue calls skip this setter, so they raise no
                // PropertyChanged either.
                if (this.ActivePanel == value)
                {
                    return;
                }

                // The old and new values are read from the property itself and boxed, so the
                // interceptor gets both sides of the change.
                object before = this.ActivePanel;
                this.SetValue(ActivePanelProperty, value);
                object after = this.ActivePanel;

                this.OnPropertyChanged(nameof(this.ActivePanel), before, after);
            }
        }

        private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Whenever this panel's data context changes, including to null, the navigation menu
            // receives the same object.
            this.NavMenu.DataContext = e.NewValue;
        }

        /// <summary>
        /// Returns false when every section ends up collapsed, and true otherwise. Each Single
        /// lookup throws unless the menu holds exactly one item of that content type. Example: a
        /// group with sampleParam permission edit and presets edit, and no other rights, collapses
        /// Location and Group and shows Presets. If Location was selected, the selection moves to
        /// Presets.
        /// </summary>
        public bool UpdateNavMenuPermissions(UserGroup loggedInUserPermissions, bool showAboutTab)
        {
            // -1 means no section shown yet. Only the first shown section, in the order checked
            // below, sets this value, and later ones leave it alone.
            int lowestShownItemIndex = -1;

            ConfigurationMenuItem location = this.NavMenu.Items.Single(navMenuItem => navMenuItem.ContentType == ConfigurationMenuType.Location);
            ConfigurationMenuItem group = this.NavMenu.Items.Single(navMenuItem => navMenuItem.ContentType == ConfigurationMenuType.Group);
            // Location and Group share one rule: the sampleParam permission edit flag and the
            // locations edit flag must both be true. A null anywhere in the ?. chain compares
            // unequal to true, so a missing branch counts as denied.
            if (loggedInUserPermissions == null || (loggedInUserPermissions?.settingScreenPermissions?.sampleParam?.permission?.edit == true && loggedInUserPermissions?.settingScreenPermissions?.sampleParam?.locations?.edit == true))
            {
                location.Visibility = Visibility.Visible;
                group.Visibility = Visibility.Visible;
                if (lowestShownItemIndex == -1)
                {
                    lowestShownItemIndex = this.NavMenu.Items.IndexOf(location);
                }
            }
            else
            {
                location.Visibility = Visibility.Collapsed;
                group.Visibility = Visibility.Collapsed;
            }

            ConfigurationMenuItem presets = this.NavMenu.Items.Single(navMenuItem => navMenuItem.ContentType == ConfigurationMenuType.Preset);
            // Same pattern as Location, using the presets edit flag.
            if (loggedInUserPermissions == null || (loggedInUserPermissions?.settingScreenPermissions?.sampleParam?.permission?.edit == true && loggedInUserPermissions?.settingScreenPermissions?.sampleParam?.presets?.edit == true))
            {
                presets.Visibility = Visibility.Visible;
                if (lowestShownItemIndex == -1)
                {
                    lowestShownItemIndex = this.NavMenu.Items.IndexOf(presets);
                }
            }
            else
            {
                presets.Visibility = Visibility.Collapsed;
            }

            ConfigurationMenuItem routines = this.NavMenu.Items.Single(navMenuItem => navMenuItem.ContentType == ConfigurationMenuType.Routine);
            // Same pattern, using the samplePlans edit flag.
            if (loggedInUserPermissions == null || (loggedInUserPermissions?.settingScreenPermissions?.sampleParam?.permission?.edit == true && loggedInUserPermissions?.settingScreenPermissions?.sampleParam?.samplePlans?.edit == true))
            {
                routines.Visibility = Visibility.Visible;
                if (lowestShownItemIndex == -1)
                {
                    lowestShownItemIndex = this.NavMenu.Items.IndexOf(routines);
                }
            }
            else
            {
                routines.Visibility = Visibility.Collapsed;
            }

            ConfigurationMenuItem certificationTab = this.NavMenu.Items.Single(navMenuItem => navMenuItem.ContentType == ConfigurationMenuType.Certification);
            // Same pattern, using the certifications edit flag.
            if (loggedInUserPermissions == null || (loggedInUserPermissions?.settingScreenPermissions?.sampleParam?.permission?.edit == true && loggedInUserPermissions?.settingScreenPermissions?.sampleParam?.certifications?.edit == true))
            {
                certificationTab.Visibility = Visibility.Visible;
                if (lowestShownItemIndex == -1)
                {
                    lowestShownItemIndex = this.NavMenu.Items.IndexOf(certificationTab);
                }
            }
            else
            {
                certificationTab.Visibility = Visibility.Collapsed;
            }

            ConfigurationMenuItem tabUsers = this.NavMenu.Items.Single(navMenuItem => navMenuItem.ContentType == ConfigurationMenuType.User);
            // Users is the only section that also needs the authentication service's
            // ConfigureInstrumentUsers permission. A null group alone does not show it.
            if (AuthenticationService.Current.CheckPermission(UserPermissions.ConfigureInstrumentUsers) && (loggedInUserPermissions == null || loggedInUserPermissions?.settingScreenPermissions?.users?.edit == true))
            {
                tabUsers.Visibility = Visibility.Visible;
                if (lowestShownItemIndex == -1)
                {
                    lowestShownItemIndex = this.NavMenu.Items.IndexOf(tabUsers);
                }
            }
            else
            {
                tabUsers.Visibility = Visibility.Collapsed;
            }

            ConfigurationMenuItem tabConnectivity = this.NavMenu.Items.Single(navMenuItem => navMenuItem.ContentType == ConfigurationMenuType.Connectivity);
            // Connectivity depends on a single flag and does not require the sampleParam
            // permission.
            if (loggedInUserPermissions == null || loggedInUserPermissions?.settingScreenPermissions?.connectivity?.adCifsThirdParty?.edit == true)
            {
                tabConnectivity.Visibility = Visibility.Visible;
                if (lowestShownItemIndex == -1)
                {
                    lowestShownItemIndex = this.NavMenu.Items.IndexOf(tabConnectivity);
                }
            }
            else
            {
                tabConnectivity.Visibility = Visibility.Collapsed;
            }

            ConfigurationMenuItem tabSettings = this.NavMenu.Items.Single(navMenuItem => navMenuItem.ContentType == ConfigurationMenuType.InstrumentSettings);

            // These flags are false for a null group. The checks below treat null as full access
            // separately, through the explicit null test.
            bool permissionTabTime = loggedInUserPermissions != null && (loggedInUserPermissions?.settingScreenPermissions?.instrument?.time?.edit ?? false);
            bool permissionTabAudiVisual = loggedInUserPermissions != null && (loggedInUserPermissions?.settingScreenPermissions?.instrument?.audioVisual?.edit ?? false);
            bool permissionTabOptions = loggedInUserPermissions != null && (loggedInUserPermissions?.settingScreenPermissions?.instrument?.options?.edit ?? false);
            bool permissionTabOutput = loggedInUserPermissions != null && (loggedInUserPermissions?.settingScreenPermissions?.instrument?.output?.edit ?? false);
            bool permissionTabService = loggedInUserPermissions != null && (loggedInUserPermissions?.settingScreenPermissions?.service?.edit ?? false);

            // The Service flag is not part of this visibility test; it only enables the About tab.
            if (loggedInUserPermissions == null || (permissionTabTime || permissionTabAudiVisual || permissionTabOptions || permissionTabOutput))
            {
                tabSettings.Visibility = Visibility.Visible;
                if (lowestShownItemIndex == -1)
                {
                    lowestShownItemIndex = this.NavMenu.Items.IndexOf(tabSettings);
                }

                this.NavMenu.SettingsPanel.TabTime.IsEnabled = loggedInUserPermissions == null || permissionTabTime;
                this.NavMenu.SettingsPanel.TabAudioVisual.IsEnabled = loggedInUserPermissions == null || permissionTabAudiVisual;
                this.NavMenu.SettingsPanel.TabOptions.IsEnabled = loggedInUserPermissions == null || permissionTabOptions;
                this.NavMenu.SettingsPanel.TabOutput.IsEnabled = loggedInUserPermissions == null || permissionTabOutput;
                // The About tab also needs showAboutTab, so even a null group leaves it disabled
                // when that argument is false.
                this.NavMenu.SettingsPanel.TabAbout.IsEnabled = (loggedInUserPermissions == null || permissionTabService) && showAboutTab;

                // When the selected settings tab has just been disabled, the first enabled tab is
                // selected instead. This branch only runs when the group is null or one of the
                // four tab flags is true, so at least one of those tabs is enabled.
                if (!((RadTabItem)this.NavMenu.SettingsPanel.TabControl.SelectedItem).IsEnabled)
                {
                    this.NavMenu.SettingsPanel.TabControl.SelectedItem = this.NavMenu.SettingsPanel.TabControl.Items.Cast<RadTabItem>().First(tab => tab.IsEnabled);
                }
            }
            else
            {
                tabSettings.Visibility = Visibility.Collapsed;
            }

            if (lowestShownItemIndex == -1) // all items are collapsed
            {
                return false;
            }
            else if (this.NavMenu.NavigationView.SelectedIndex == -1 || this.NavMenu.Items[this.NavMenu.NavigationView.SelectedIndex].Visibility == Visibility.Collapsed)
            {
                // Nothing is selected yet, or the current section was just hidden, so jump to the
                // first visible one found above.
                this.NavMenu.NavigationView.SelectedIndex = lowestShownItemIndex;
            }
            // At least one section is visible, and a valid one is selected.
            return true;
        }

        /// <summary>
        /// Closes the view model when the panel is unloaded and its data context implements
        /// IGalriNorViewModel. Because the handler is async void, the event returns before Close
        /// finishes.
        /// </summary>
        private async void OnUnloaded(object sender, RoutedEventArgs routedEventArgs)
        {
            if (this.DataContext is IGalriNorViewModel vm)
                await vm.Close();
        }

        protected void RaisePropertyChanged(string propertyName)
        {
            this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        protected void OnPropertyChanged(string propertyName, object before, object after)
        {
            // The event is not raised directly. Intercept receives a callback that raises it,
            // together with the property name and the old and new values.
            PropertyChangedNotificationInterceptor.Intercept(this, () => this.RaisePropertyChanged(propertyName), propertyName, before, after);
        }
    }
}
