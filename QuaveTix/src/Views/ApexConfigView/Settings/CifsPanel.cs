/*
 * Code-behind for a WPF panel that links the CIFS output options of a settings view model to
 * checkboxes and radio buttons. When the DataContext changes, it creates any missing option
 * objects. It then sets the controls from the stored rawNorm and normalizeUnits strings, and shows
 * or collapses the XLSX section depending on support for configuration version "2.03". The Checked
 * handlers work the other way, writing each control choice back into the same settings object.
 * Each one returns early when any link in that chain is null.
 */
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

using QuaveTix.ViewModels;

using BrivaTia.v200.Concretes;

namespace QuaveTix.Views.ApexConfigView.Settings
{
    /// <summary>
    /// The panel displaying the output settings
    /// </summary>
    public partial class CifsPanel : INotifyPropertyChanged
    {
        public CifsPanel()
        {
            // Runs before the DataContextChanged subscription, so the named controls used by
            // OnDataContextChanged already exist when it first fires.
            InitializeComponent();

            DataContextChanged += OnDataContextChanged;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// This is null when DataContext is not an GalriNorViewModelBase, so every use guards with ?.
        /// or an early return.
        /// </summary>
        private GalriNorViewModelBase GalriNorViewModel => DataContext as GalriNorViewModelBase;

        /// <summary>
        /// Raises PropertyChanged with this panel as sender; it does nothing when there are no
        /// subscribers.
        /// </summary>
        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs dependencyPropertyChangedEventArgs)
        {
            // initialize loaded template
            if (GalriNorViewModel?.Settings?.outputParam == null)
            {
                // Without outputParam, nothing is created and every control keeps its current
                // state.
                return;
            }

            // Missing objects are created in place on the view model's settings, so the Checked
            // handlers later find non-null targets and these defaults stay in the settings.
            if (GalriNorViewModel.Settings.outputParam.cifsOptions == null)
            {
                GalriNorViewModel.Settings.outputParam.cifsOptions = new CIFSOptions();
            }

            if (GalriNorViewModel.Settings.outputParam.cifsOptions.csvParams == null)
            {
                // CSV and PDF params get a DataFormat2 up front because the Checked handlers
                // return early when dataFormat is null.
                GalriNorViewModel.Settings.outputParam.cifsOptions.csvParams = new CIFSCsvParams
                {
                    dataFormat = new DataFormat2()
                };
            }

            if (GalriNorViewModel.Settings.outputParam.cifsOptions.lsdxParams == null)
            {
                GalriNorViewModel.Settings.outputParam.cifsOptions.lsdxParams = new CIFSLsdxParams();
            }

            if (GalriNorViewModel.Settings.outputParam.cifsOptions.pdfParams == null)
            {
                GalriNorViewModel.Settings.outputParam.cifsOptions.pdfParams = new CIFSPdfParams
                {
                    dataFormat = new DataFormat2()
                };
            }


            // initialize CSV dataFormat.rawNorm
            switch (GalriNorViewModel.Settings.outputParam.cifsOptions.csvParams.dataFormat?.rawNorm)
            {
                // Any other value, including null, leaves both checkboxes untouched; for example
                // "raw" checks Raw and unchecks Normalized.
                case "rawAndNorm":
                    CsvRawNorm_Raw.IsChecked = true;
                    CsvRawNorm_Normalized.IsChecked = true;
                    break;
                case "raw":
                    CsvRawNorm_Raw.IsChecked = true;
                    CsvRawNorm_Normalized.IsChecked = false;
                    break;
                case "norm":
                    CsvRawNorm_Raw.IsChecked = false;
                    CsvRawNorm_Normalized.IsChecked = true;
                    break;
            }

            // initialize PDF dataFormat.rawNorm
            switch (GalriNorViewModel.Settings.outputParam.cifsOptions.pdfParams.dataFormat?.rawNorm)
            {
                // Only the matching control is set, and values other than "raw" or "norm" leave
                // both as they are.
                case "raw":
                    PdfRawNorm_Raw.IsChecked = true;
                    break;
                case "norm":
                    PdfRawNorm_Normalized.IsChecked = true;
                    break;
            }

            // initialize CSV dataFormat.normalizeUnits
            (new[]
            {
                CsvNormalizeUnits_FT3,
                CsvNormalizeUnits_M3,
                CsvNormalizeUnits_L,
            }).FirstOrDefault(radioButton => (string) radioButton.Tag == GalriNorViewModel.Settings.outputParam.cifsOptions.csvParams.dataFormat?.normalizeUnits)?.SetValue(ToggleButton.IsCheckedProperty, true);

            // initialize PDF dataFormat.normalizeUnits
            (new[]
            {
                PdfNormalizeUnits_FT3,
                PdfNormalizeUnits_M3,
                PdfNormalizeUnits_L,
            }).FirstOrDefault(radioButton => (string) radioButton.Tag == GalriNorViewModel.Settings.outputParam.cifsOptions.pdfParams.dataFormat?.normalizeUnits)?.SetValue(ToggleButton.IsCheckedProperty, true);

            // initialize panel visibility and UI layout based on config file version
            if (GalriNorViewModel?.IsConfigurationVersionSupported("2.03") ?? false)
            {
                // xlsxParams is created only when version "2.03" is supported, so older
                // configurations stay without it.
                if (GalriNorViewModel.Settings.outputParam.cifsOptions.xlsxParams == null)
                {
                    GalriNorViewModel.Settings.outputParam.cifsOptions.xlsxParams = new CIFSXlsxParams();
                }

                // A chained assignment that makes all three elements visible at once.
                HeaderReportOutput.Visibility =
                StackPanelFileFormat.Visibility =
                GridOutputXlsx.Visibility = Visibility.Visible;

                // A star width lets the XLSX column take a share of the remaining space.
                ColumnDataOutputXlsx.Width = new GridLength(1, GridUnitType.Star);
            }
            else
            {
                HeaderReportOutput.Visibility =
                StackPanelFileFormat.Visibility =
                GridOutputXlsx.Visibility = Visibility.Collapsed;

                // With the XLSX parts collapsed, Auto shrinks the column to its content.
                ColumnDataOutputXlsx.Width = GridLength.Auto;
            }
        }

        /// <summary>
        /// Derives rawNorm from the state of both checkboxes rather than from the sender, so
        /// checking and unchecking give the same mapping: both give "rawAndNorm", only Raw gives
        /// "raw", and only Normalized gives "norm".
        /// </summary>
        private void CsvRawNorm_Checked(object sender, RoutedEventArgs e)
        {
            if (GalriNorViewModel?.Settings?.outputParam?.cifsOptions?.csvParams?.dataFormat == null)
            {
                return;
            }

            // can't uncheck both checkboxes
            if (CsvRawNorm_Raw.IsChecked != true)
            {
                // If both are unchecked, Raw is turned back on, so unchecking the last box
                // produces "raw" instead of an empty choice.
                if (CsvRawNorm_Normalized.IsChecked != true)
                {
                    CsvRawNorm_Raw.IsChecked = true;
                }
            }

            if (CsvRawNorm_Raw.IsChecked == true)
            {
                if (CsvRawNorm_Normalized.IsChecked == true)
                {
                    GalriNorViewModel.Settings.outputParam.cifsOptions.csvParams.dataFormat.rawNorm = "rawAndNorm";
                }
                else
                {
                    GalriNorViewModel.Settings.outputParam.cifsOptions.csvParams.dataFormat.rawNorm = "raw";
                }
            }
            else if (CsvRawNorm_Normalized.IsChecked == true)
            {
                GalriNorViewModel.Settings.outputParam.cifsOptions.csvParams.dataFormat.rawNorm = "norm";
            }
        }

        private void PdfRawNorm_Checked(object sender, RoutedEventArgs e)
        {
            if (GalriNorViewModel?.Settings?.outputParam?.cifsOptions?.pdfParams?.dataFormat == null)
            {
                return;
            }

            // Any sender other than PdfRawNorm_Raw is treated as the normalized choice.
            GalriNorViewModel.Settings.outputParam.cifsOptions.pdfParams.dataFormat.rawNorm = (sender == PdfRawNorm_Raw ? "raw" : "norm");
        }

        private void CsvNormalizeUnits_Checked(object sender, RoutedEventArgs e)
        {
            if (GalriNorViewModel?.Settings?.outputParam?.cifsOptions?.csvParams?.dataFormat == null)
            {
                return;
            }

            // The unit value is the clicked control's Tag, so the sender must be a RadioButton
            // whose Tag is a string; these same Tags are what OnDataContextChanged matches
            // against.
            GalriNorViewModel.Settings.outputParam.cifsOptions.csvParams.dataFormat.normalizeUnits = (string)(sender as RadioButton).Tag;
        }

        private void PdfNormalizeUnits_Checked(object sender, RoutedEventArgs e)
        {
            if (GalriNorViewModel?.Settings?.outputParam?.cifsOptions?.pdfParams?.dataFormat == null)
            {
                return;
            }

            // Mirrors the CSV handler, writing the PDF control's Tag into
            // pdfParams.dataFormat.normalizeUnits.
            GalriNorViewModel.Settings.outputParam.cifsOptions.pdfParams.dataFormat.normalizeUnits = (string)(sender as RadioButton).Tag;
        }

    }
}
