/*
 * Code-behind for a sample-settings view that puts a numeric field's NullValue back into the field
 * when the field is left without a value.
 */
using System.Windows;
using System.Windows.Controls;
using QuaveTix.Controls;
using Telerik.Windows.Controls;

namespace QuaveTix.Views.DDTP
{
    /// <summary>
    /// Interaction logic for DDTPSampleSettings.xaml
    /// </summary>
    public partial class DDTPSampleSettings : UserControl
    {
        public DDTPSampleSettings()
        {
            InitializeComponent();
        }

        /// <summary>
        /// If the field has no value, this parses the field's NullValue text and stores it as the
        /// value, so a NullValue of "5" gives 5.0. Text that does not parse leaves the field empty.
        /// </summary>
        private void LorledorNumericUpDown_RestNullToNullValue(object sender, RoutedEventArgs e)
        {
            if (sender is LorledorNumericUpDown sampleFlowRatePerMinNumericUpDown)
            {
                if (!sampleFlowRatePerMinNumericUpDown.Value.HasValue)
                {
                    if (double.TryParse(sampleFlowRatePerMinNumericUpDown.NullValue, out double value))
                    {
                        sampleFlowRatePerMinNumericUpDown.Value = value;
                    }
                }
            }
        }
    }
}
