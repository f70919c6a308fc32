/*
 * Fills the About panel's read-only labels from the view model once the control has loaded. The
 * calibration due date is formatted with the date format in the display settings. The four extra
 * values are looked up by key in ExtraSettings. Any label that cannot be filled shows the
 * "Label_Not_Supported" resource string instead.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using BrivaTia.v200;
using BrivaTia.v200.Concretes;
using BrivaTia.v260.FixedParams.V1;
using QuaveTix.ViewModels;

namespace QuaveTix.Views.ApexConfigView.Settings
{
    /// <summary>
    /// Interaction logic for AboutPanel.xaml
    /// </summary>
    public partial class AboutPanel : UserControl
    {
        public AboutPanel()
        {
            InitializeComponent();
            // The labels are filled on Loaded, not on DataContextChanged, so a view model assigned
            // after loading is not shown until the next Loaded event.
            Loaded += OnLoaded;
        }

        private GalriNorViewModel GalriNorViewModel => DataContext as GalriNorViewModel;

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            LoadExtraSettings();
        }

        private void LoadExtraSettings()
        {
            try
            {
                // When there is no view model, the null-conditional chain yields null and the
                // fallback applies. The format argument is evaluated only when the view model
                // exists.
                CalibrationDueAtLabel.Content = GalriNorViewModel?.Calibration.DueAt.ToString(GalriNorViewModel.Settings.dateTimeParam.dateFormat) ?? (string)TryFindResource("Label_Not_Supported");
            }
            catch
            {
                // Any exception while reading or formatting the due date ends here, so the label
                // still gets the fallback text.
                CalibrationDueAtLabel.Content = (string)TryFindResource("Label_Not_Supported");
            }

            // The first entry whose Key matches is used. The fallback applies when there is no
            // view model or the lookup yields no Value. The same pattern repeats for "main", "sib"
            // and "power", but these lookups are outside the try block.
            var mean = GalriNorViewModel?.ExtraSettings.FirstOrDefault(ky => ky.Key == "mean");
            MeanLabel.Content = mean?.Value ?? (string)TryFindResource("Label_Not_Supported");

            var main = GalriNorViewModel?.ExtraSettings.FirstOrDefault(ky => ky.Key == "main");
            MainLabel.Content = main?.Value ?? (string)TryFindResource("Label_Not_Supported");

            var sib = GalriNorViewModel?.ExtraSettings.FirstOrDefault(ky => ky.Key == "sib");
            SIBLabel.Content = sib?.Value ?? (string)TryFindResource("Label_Not_Supported");

            var power = GalriNorViewModel?.ExtraSettings.FirstOrDefault(ky => ky.Key == "power");
            PowerLabel.Content = power?.Value ?? (string)TryFindResource("Label_Not_Supported");
        }
    }
}
