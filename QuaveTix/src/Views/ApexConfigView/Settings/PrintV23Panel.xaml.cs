/*
 * Keeps the print panel's record-format radio buttons in sync with the v230 network printer
 * setting. When the DataContext changes, the stored value selects a button. When a button is
 * checked, its value is written back. Another checkbox handler clears the MSD CSV output flags.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using BrivaTia.v200.Concretes;
using BrivaTia.v210.FixedParams;
using BrivaTia.v220.MeasurementParams;
using BrivaTia.v230.Concretes;
using BrivaTia.v230.FixedParams;
using QuaveTix.ViewModels;

namespace QuaveTix.Views.ApexConfigView.Settings
{
    /// <summary>
    /// Interaction logic for PrintV23Panel.xaml
    /// </summary>
    public partial class PrintV23Panel : UserControl
    {
        private GalriNorViewModelBase GalriNorViewModel => DataContext as GalriNorViewModelBase;

        public PrintV23Panel()
        {
            InitializeComponent();
            this.DataContextChanged += OnDataContextChanged;
        }

        private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if((GalriNorViewModel?.Settings?.outputParam as BrivaTia.v230.Concretes.InstrumentSettingsOutputParam) is BrivaTia.v230.Concretes.InstrumentSettingsOutputParam outputParam)
            {
                // Values other than the two known strings leave both buttons as they were.
                switch (outputParam.printOptions.networkPrinterRecordFormat)
                {
                    case "Printer Emulation":
                        // Setting IsChecked raises the Checked event, which writes the same string
                        // back through the handler below.
                        RadioButtonPrintPanelRecordFormatPrinterEmulation.IsChecked = true;
                        break;
                    case "Data Table":
                        RadioButtonPrintPanelRecordFormatDataTable.IsChecked = true;
                        break;
                }
            }
        }

        private void RadioButtonPrintPanelRecordFormat_OnChecked(object sender, RoutedEventArgs e)
        {
            if ((GalriNorViewModel?.Settings?.outputParam as BrivaTia.v230.Concretes.InstrumentSettingsOutputParam) is BrivaTia.v230.Concretes.InstrumentSettingsOutputParam outputParam)
            {
                // Any sender other than the Data Table button is taken as Printer Emulation.
                var recordFormat = sender == RadioButtonPrintPanelRecordFormatDataTable ? "Data Table" : "Printer Emulation";
                outputParam.printOptions.networkPrinterRecordFormat = recordFormat;
            }
        }

        /// <summary>
        /// Checking this option always turns off both CSV outputs, on alarm and on sample. Only the
        /// view model is null-checked; Settings and outputParam are assumed present.
        /// </summary>
        private void OutputSampleOrAlarm_OnChecked(object sender, RoutedEventArgs e)
        {
            if (GalriNorViewModel == null)
                return;

            GalriNorViewModel.Settings.outputParam.msdOptions.csvParams.outputOnAlarm = false;
            GalriNorViewModel.Settings.outputParam.msdOptions.csvParams.outputOnSample = false;
        }
    }
}
