/*
 * Backs a legacy configuration overlay: once loaded, it focuses the particle-density input, and a
 * button click stores OK or Cancel in Result before hiding the overlay, so callers read Result
 * afterwards.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using QuaveTix.Helpers;
using Telerik.Windows.Controls;

namespace QuaveTix.Views.Legacy
{
    /// <summary>
    /// Interaction logic for LegacyIaqConfigurationControl.xaml
    /// </summary>
    public partial class LegacyIaqConfigurationControl : System.Windows.Controls.UserControl
    {
        public LegacyIaqConfigurationControl()
        {
            InitializeComponent();
            Loaded += OnLoaded;
        }

        public DialogResult Result { get; private set; }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            AssumedParticleDensityNumericUpDown.Focus();
        }

        private void ButtonBase_OnClick(object sender, RoutedEventArgs e)
        {
            // Only the OK button yields OK; any other sender, including one that is not a
            // RadButton, counts as Cancel.
            if (sender is RadButton button && button == OkButton)
                Result = DialogResult.OK;
            else
                Result = DialogResult.Cancel;

            this.HideOverlay();
        }
    }
}
