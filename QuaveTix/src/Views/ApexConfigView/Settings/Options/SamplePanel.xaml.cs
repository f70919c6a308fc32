/*
 * Shows sampling options and keeps stop-disable and partial recording from both being on in
 * version 2.5 settings.
 */
using System.Windows;
using System.Windows.Controls;
using BrivaTia.v250.Concretes;
using QuaveTix.ViewModels;
using BrivaTia.v200;

namespace QuaveTix.Views.ApexConfigView.Settings.Options
{
    /// <summary>
    /// Interaction logic for SamplePanel.xaml
    /// </summary>
    public partial class SamplePanel : UserControl
    {
        private GalriNorViewModelBase GalriNorViewModel => DataContext as GalriNorViewModelBase;

        /// <summary>
        /// Is null unless the settings carry the version 2.5 sampling type, so the handler below
        /// does nothing for other versions.
        /// </summary>
        private SamplingParam SamplingParamV250 => GalriNorViewModel?.Settings?.samplingParam as SamplingParam;

        public SamplePanel()
        {
            InitializeComponent();
        }

        private void CheckBoxStopDisable_Checked(object sender, RoutedEventArgs e)
        {
            if (SamplingParamV250 == null) return;

            // Checking stop-disable clears partial recording if it is set.
            if (SamplingParamV250.stopDisable && SamplingParamV250.recordPartial)
            {
                SamplingParamV250.recordPartial = false;
            }
        }
    }
}
