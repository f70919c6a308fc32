/*
 * Code-behind for a panel that moves a manifold positioner by step counts and to numbered
 * locations through a ManifoldDDTPConfigViewModel. When the data context becomes that view-model,
 * the control subscribes to its SettingsLoaded event. On that event it turns calibration mode on
 * and fills the location list from the loaded settings. The buttons call GoHome, SetHome,
 * MoveSteps or MoveToLocation. Loaded turns calibration mode on and Unloaded turns it off, so the
 * mode follows the control's presence in the visual tree. Handlers that need the view-model do
 * nothing when the data context is any other type.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using QuaveTix.ViewModels.ConfigFiles;
using QuaveTix.Helpers;
using QuaveTix.Controls;
using QuaveTix.ViewModels;

namespace QuaveTix.Views.DDTP
{
    /// <summary>
    /// Interaction logic for DDTPAlignment.xaml
    /// </summary>
    public partial class DDTPAlignment : UserControl
    {
        private const Int32 MaxStepsNumber = 4000;
        private const Int32 MinStepsNumber = -4000;
        /// <summary>
        /// Counter-clockwise amounts are negative and clockwise amounts positive; the sign is
        /// passed unchanged to MoveSteps.
        /// </summary>
        private const Int32 ShortCounterClockWiseMove = -5;
        private const Int32 MediumCounterClockWiseMove = -50;
        private const Int32 BigCounterClockWiseMove = -200;
        private const Int32 ShortClockWiseMove = 5;
        private const Int32 MediumClockWiseMove = 50;
        private const Int32 BigClockWiseMove = 200;
        public DDTPAlignment()
        {
            InitializeComponent();
            // Subscribing here rather than reading DataContext once covers a context that is
            // assigned after construction.
            this.DataContextChanged += OnDataContextChanged;
        }

        private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (e.NewValue is ManifoldDDTPConfigViewModel ddtpSettings)
            {
                ddtpSettings.SettingsLoaded += OnSettingsLoaded;
            }
        }

        private void OnSettingsLoaded(object sender, EventArgs e)
        {
            if (sender is ManifoldDDTPConfigViewModel viewModel)
            {
                // Calibration mode is switched on again here, because a settings load can finish
                // after the Loaded handler has already run.
                viewModel.SetCalibrationMode(true);
                LoadSettings(viewModel.Settings);
            }
        }

        private void LoadSettings(DDTPViewModel viewModel)
        {
            LocationsComboBox.Items.Clear();
            // The range runs from 1 to MaxManifoldLocations inclusive, so a value of 3 gives items
            // 1, 2, 3, and zero or a negative value leaves the list empty.
            for (Int32 locationCounter = 1; locationCounter <= viewModel.MaxManifoldLocations; locationCounter++)
                LocationsComboBox.Items.Add(locationCounter);
        }

        private void OnGoHome(Object sender, RoutedEventArgs e)
        {
            if (this.DataContext is ManifoldDDTPConfigViewModel ddtpSettings)
                ddtpSettings.GoHome();
        }

        private void OnSetHome(Object sender, RoutedEventArgs e)
        {
            if (this.DataContext is ManifoldDDTPConfigViewModel ddtpSettings)
                ddtpSettings.SetHome();
        }

        private void OnMoveSteps(Object sender, RoutedEventArgs e)
        {
            if (!(sender is Button button))
                return;

            // Zero is kept for a button name that matches no case, and the check below then skips
            // the move.
            Int32 moveSteps = 0;
            // The step amount comes from the button's x:Name, so renaming a button in XAML
            // silently disables it; for example CWMediumMove gives +50 and CCBigMove gives -200.
            switch (button.Name)
            {
                case "CCBigMove":
                    moveSteps = BigCounterClockWiseMove;
                    break;
                case "CCMediumMove":
                    moveSteps = MediumCounterClockWiseMove;
                    break;
                case "CCShortMove":
                    moveSteps = ShortCounterClockWiseMove;
                    break;
                case "CWShortMove":
                    moveSteps = ShortClockWiseMove;
                    break;
                case "CWMediumMove":
                    moveSteps = MediumClockWiseMove;
                    break;
                case "CWBigMove":
                    moveSteps = BigClockWiseMove;
                    break;
            }

            if (this.DataContext is ManifoldDDTPConfigViewModel ddtpSettings && moveSteps != 0)
                ddtpSettings.MoveSteps(moveSteps);
        }

        private void OnMoveToLocation(Object sender, RoutedEventArgs e)
        {
            // SelectedIndex is -1 when nothing is chosen; the user then gets an OK dialog whose
            // text is looked up from resources, and no move is sent.
            if (LocationsComboBox.SelectedIndex < 0)
            {
                TelerikRadWindowExt.ShowConfirmationDialogOverlay(new ConfirmationDialog(System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk)
                {
                    MessageText = Application.Current.TryFindResource("Message_Invalid_Location") as String
                });
                return;
            }

            if (this.DataContext is ManifoldDDTPConfigViewModel ddtpSettings)
                ddtpSettings.MoveToLocation(Convert.ToInt32(LocationsComboBox.SelectionBoxItem));
        }

        private void DDTPAlignment_OnLoaded(Object sender, RoutedEventArgs e)
        {
            if (this.DataContext is ManifoldDDTPConfigViewModel ddtpSettings)
                ddtpSettings.SetCalibrationMode(true);
        }

        private void DDTPAlignment_OnUnloaded(Object sender, RoutedEventArgs e)
        {
            if (this.DataContext is ManifoldDDTPConfigViewModel ddtpSettings)
                ddtpSettings.SetCalibrationMode(false);
        }
    }
}
