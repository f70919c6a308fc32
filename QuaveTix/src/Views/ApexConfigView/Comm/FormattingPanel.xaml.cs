/*
 * WPF code-behind for a panel that shows the CSV and PDF output formatting settings of the view
 * model held in DataContext, and writes the user's choices back into those settings. On a
 * DataContext change it sets the check boxes and radio buttons from the stored values, then
 * rebuilds the candidate lists of two selector controls. The CSV raw/normalized and unit handlers
 * first edit the stored column list, then rebuild the candidates so both lists agree. The rebuild
 * starts from default options for the instrument model, adds a °F column, adds or removes
 * normalized channel columns by mode and unit, and appends one column per data tag.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using BrivaTia.v200.Concretes;
using QuaveTix.ViewModels;
using QuaveTix.ViewModels.DataTags;

namespace QuaveTix.Views.ApexConfigView.Comm
{
    /// <summary>
    /// Interaction logic for FormattingPanel.xaml
    /// </summary>
    public partial class FormattingPanel : INotifyPropertyChanged
    {
        public FormattingPanel()
        {
            InitializeComponent();

            // Loaded only rebuilds the selectors, while DataContextChanged also moves the stored
            // choices into the check boxes and radio buttons.
            Loaded += OnLoaded;
            DataContextChanged += OnDataContextChanged;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The `as` cast gives null when there is no DataContext or it has another type, which is
        /// why every handler walks this chain with null checks. DataContext is read again on each
        /// access.
        /// </summary>
        private GalriNorViewModelBase GalriNorViewModel => DataContext as GalriNorViewModelBase;

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            if (GalriNorViewModel?.Settings?.outputParam?.csvFormatOptions == null)
            {
                return;
            }

            UpdateCsvFormatOptionSelectors();
        }

        private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs dependencyPropertyChangedEventArgs)
        {
            if (GalriNorViewModel?.Settings?.outputParam?.csvFormatOptions == null)
            {
                return;
            }

            UpdateCsvFormatOptionSelectors();

            // Any other value, including null, leaves both check boxes as they were.
            switch (GalriNorViewModel.Settings.outputParam.csvFormatOptions.dataFormat?.rawNorm)
            {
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

            // PDF output has only two exclusive modes, so only one radio button is set.
            switch (GalriNorViewModel.Settings.outputParam.pdfFormatOptions.dataFormat?.rawNorm)
            {
                case "raw":
                    PdfRawNorm_Raw.IsChecked = true;
                    break;
                case "norm":
                    PdfRawNorm_Normalized.IsChecked = true;
                    break;
            }

            // Buttons are matched by their string Tag against the stored unit. If none matches,
            // for example when the unit is null, no button is changed.
            var csvMatchingNormalizationRadioButton = new[] { CsvNormalizeUnits_FT3, CsvNormalizeUnits_M3, CsvNormalizeUnits_L }.FirstOrDefault(radioButton => (string)radioButton.Tag == GalriNorViewModel.Settings.outputParam.csvFormatOptions.dataFormat?.normalizeUnits);
            if (csvMatchingNormalizationRadioButton != null)
            {
                csvMatchingNormalizationRadioButton.IsChecked = true;
            }
            
            var pdfMatchingNormalizationRadioButton = new[] { PdfNormalizeUnits_FT3, PdfNormalizeUnits_M3, PdfNormalizeUnits_L }.FirstOrDefault(radioButton => (string)radioButton.Tag == GalriNorViewModel.Settings.outputParam.pdfFormatOptions.dataFormat?.normalizeUnits);
            if (pdfMatchingNormalizationRadioButton != null)
            {
                pdfMatchingNormalizationRadioButton.IsChecked = true;
            }
        }

        private void UpdateCsvFormatOptionSelectors()
        {
            if (GalriNorViewModel?.Settings?.outputParam?.csvFormatOptions == null)
            {
                return;
            }

            // The model name comes from Type if set, else from the calibration's instrument model
            // when a calibration exists, else from the instrument's model name.
            var modelName = GalriNorViewModel.Type
                            ?? (GalriNorViewModel.Calibration != null
                                ? GalriNorViewModel.Calibration.InstrumentParam?.Model
                                : GalriNorViewModel.Instrument.InstrumentInfo?.ModelName);

            // A fresh default options object is built on every call, so the candidate lists never
            // build up repeated insertions. The first flag is true only when the model name equals
            // the Indicator configuration type name.
            var csvFormatOptions = CsvFormatOptions.CreateDefault(modelName == Database.Model.ConfigurationType.Indicator.ToString(), true, true, GalriNorViewModel.Settings.displayParam.decimalMark);
            var fileHeaderDataSource = new System.Collections.ObjectModel.ObservableCollection<CsvField>(csvFormatOptions.headerFormat);
            // The selector gets both the full candidate list and the stored header list.
            FormattingOptionSelectorFileHeader.SetDataSource(fileHeaderDataSource, GalriNorViewModel.Settings.outputParam.csvFormatOptions.headerFormat);

            // The °F column goes right after the static °C column, and only when that column
            // exists. For example, [Time, Temperature (°C), Ch1] becomes [Time, Temperature (°C),
            // Temperature (°F), Ch1].
            var temperatureField = csvFormatOptions.columnFormat.FirstOrDefault(c => c.type == "static" && c.fieldName == "Temperature (°C)");
            if (temperatureField is not null)
            {
                var temperatureFFieldIndex = csvFormatOptions.columnFormat.IndexOf(temperatureField);
                csvFormatOptions.columnFormat.Insert(temperatureFFieldIndex + 1, new CsvField()
                {
                    type = "static",
                    fieldName = "Temperature (°F)",
                    visibleName = "Temperature (°F)"
                });
            }

            // The raw channel fields are copied out before any insertions. The loop below can then
            // change the list without iterating it, and the later removal in "norm" mode hits only
            // raw channels.
            var channelCsvFields = csvFormatOptions.columnFormat.Where(c => c.type == "channel").ToList();
            if (GalriNorViewModel.Settings.outputParam.csvFormatOptions.dataFormat?.rawNorm == "norm" ||
                GalriNorViewModel.Settings.outputParam.csvFormatOptions.dataFormat?.rawNorm == "rawAndNorm")
            {
                string channelNormType = null;
                string channelNormTypeSuffix = null;
                var normalizeUnit = GalriNorViewModel.Settings.outputParam.csvFormatOptions.dataFormat.normalizeUnits;
                // An unrecognized or null unit leaves channelNormType null, and then no normalized
                // columns are added.
                switch (normalizeUnit)
                {
                    case "ft³":
                        channelNormType = "channelNormFt3";
                        channelNormTypeSuffix = "/ft³";
                        break;
                    case "m³":
                        channelNormType = "channelNormM3";
                        channelNormTypeSuffix = "/m³";
                        break;
                    case "L":
                        channelNormType = "channelNormL";
                        channelNormTypeSuffix = "/L";
                        break;
                }

                if (channelNormType != null)
                {
                    foreach (var channelCsvField in channelCsvFields)
                    {
                        // The index is looked up again for each channel because earlier insertions
                        // shift positions. For example, [Ch1, Ch2] with unit m³ becomes [Ch1,
                        // Ch1/m³, Ch2, Ch2/m³].
                        var index = csvFormatOptions.columnFormat.IndexOf(channelCsvField);
                        var newField = new CsvField()
                        {
                            type = channelNormType,
                            index = channelCsvField.index,
                            fieldName = channelCsvField.fieldName,
                            visibleName = channelCsvField.fieldName + channelNormTypeSuffix
                        };
                        csvFormatOptions.columnFormat.Insert(index + 1, newField);
                    }
                }
            }

            // Removal comes after insertion, so in "norm" mode each normalized column stays where
            // its raw channel used to be.
            if (GalriNorViewModel.Settings.outputParam.csvFormatOptions.dataFormat?.rawNorm == "norm")
            {
                foreach (var channelCsvField in channelCsvFields)
                {
                    csvFormatOptions.columnFormat.Remove(channelCsvField);
                }
            }

            // Every data tag is appended after the built-in columns as a "dataTag" field, named by
            // the tag.
            var columnsDataSource = new System.Collections.ObjectModel.ObservableCollection<CsvField>(csvFormatOptions.columnFormat.Concat(GalriNorViewModel.DataTags.Select(dataTag => new CsvField()
            {
                type = "dataTag",
                fieldName = dataTag.Name,
                visibleName = dataTag.Name
            })));
            FormattingOptionSelectorColumns.SetDataSource(columnsDataSource, GalriNorViewModel.Settings.outputParam.csvFormatOptions.columnFormat);
        }

        /// <summary>
        /// Two check boxes encode three modes, and any change here may also prune the stored column
        /// list.
        /// </summary>
        private void CsvRawNorm_Checked(object sender, RoutedEventArgs e)
        {
            if (GalriNorViewModel?.Settings?.outputParam?.csvFormatOptions?.dataFormat == null)
            {
                return;
            }

            // At least one box must stay checked. If the user clears both, Raw is checked again,
            // which gives "raw".
            if (CsvRawNorm_Raw.IsChecked != true && CsvRawNorm_Normalized.IsChecked != true)
            {
                CsvRawNorm_Raw.IsChecked = true;
            }

            // Both checked gives "rawAndNorm", only Normalized gives "norm", and anything else
            // gives "raw".
            var selectedValue = CsvRawNorm_Raw.IsChecked == true && CsvRawNorm_Normalized.IsChecked == true ? "rawAndNorm"
                : CsvRawNorm_Normalized.IsChecked == true ? "norm"
                : "raw";

            // An unchanged mode returns early, skipping the pruning and the rebuild.
            if (GalriNorViewModel.Settings.outputParam.csvFormatOptions.dataFormat.rawNorm == selectedValue)
            {
                return;
            }

            GalriNorViewModel.Settings.outputParam.csvFormatOptions.dataFormat.rawNorm = selectedValue;

            // The stored columns are pruned to fit the new mode. "raw" drops every column whose
            // type starts with channelNorm, "norm" drops the raw channel columns, and "rawAndNorm"
            // keeps the stored list as it is.
            switch (selectedValue)
            {
                case "raw":
                {
                    var channelNormCsvFields = GalriNorViewModel.Settings.outputParam.csvFormatOptions.columnFormat.Where(c => c.type.StartsWith("channelNorm")).ToList();
                    foreach (var channelNormCsvField in channelNormCsvFields)
                    {
                        GalriNorViewModel.Settings.outputParam.csvFormatOptions.columnFormat.Remove(channelNormCsvField);
                    }

                    break;
                }
                case "norm":
                {
                    var channelCsvFields = GalriNorViewModel.Settings.outputParam.csvFormatOptions.columnFormat.Where(c => c.type == "channel").ToList();
                    foreach (var channelCsvField in channelCsvFields)
                    {
                        GalriNorViewModel.Settings.outputParam.csvFormatOptions.columnFormat.Remove(channelCsvField);
                    }

                    break;
                }
                default:
                {
                    break;
                }
            }
            
            // The rebuild makes the candidate lists match the new mode.
            UpdateCsvFormatOptionSelectors();
        }
        
        private void PdfRawNorm_Checked(object sender, RoutedEventArgs e)
        {
            if (GalriNorViewModel?.Settings?.outputParam?.pdfFormatOptions?.dataFormat == null)
            {
                return;
            }

            // Any sender other than the Raw button counts as "norm".
            GalriNorViewModel.Settings.outputParam.pdfFormatOptions.dataFormat.rawNorm = sender == PdfRawNorm_Raw ? "raw" : "norm";
        }

        private void CsvNormalizeUnits_Checked(object sender, RoutedEventArgs e)
        {
            if (GalriNorViewModel?.Settings?.outputParam?.csvFormatOptions?.dataFormat == null)
            {
                return;
            }

            // The sender's Tag holds the unit string that the cases below compare against.
            var selectedValue = (string)((RadioButton)sender).Tag;

            if (GalriNorViewModel.Settings.outputParam.csvFormatOptions.dataFormat.normalizeUnits == selectedValue)
            {
                return;
            }

            GalriNorViewModel.Settings.outputParam.csvFormatOptions.dataFormat.normalizeUnits = selectedValue;

            // This is the same unit-to-type and suffix mapping used when the candidate columns are
            // built, so the retyped stored columns line up with the rebuilt candidates.
            string channelNormType = null;
            string channelNormTypeSuffix = null;
            switch (selectedValue)
            {
                case "ft³":
                    channelNormType = "channelNormFt3";
                    channelNormTypeSuffix = "/ft³";
                    break;
                case "m³":
                    channelNormType = "channelNormM3";
                    channelNormTypeSuffix = "/m³";
                    break;
                case "L":
                    channelNormType = "channelNormL";
                    channelNormTypeSuffix = "/L";
                    break;
            }
            
            // Normalized columns already stored are retyped and renamed in place, keeping their
            // position and order. For example, a column with fieldName "Ch1" and type
            // channelNormM3 becomes type channelNormL with visibleName "Ch1/L" when L is chosen.
            var channelNormCsvFields = GalriNorViewModel.Settings.outputParam.csvFormatOptions.columnFormat.Where(c => c.type.StartsWith("channelNorm")).ToList();
            foreach (var channelNormCsvField in channelNormCsvFields)
            {
                channelNormCsvField.type = channelNormType;
                channelNormCsvField.visibleName = channelNormCsvField.fieldName + channelNormTypeSuffix;
            }

            UpdateCsvFormatOptionSelectors();
        }
        
        private void PdfNormalizeUnits_Checked(object sender, RoutedEventArgs e)
        {
            if (GalriNorViewModel?.Settings?.outputParam?.pdfFormatOptions?.dataFormat == null)
            {
                return;
            }

            // PDF settings keep only the unit. There is no PDF column list to update here.
            GalriNorViewModel.Settings.outputParam.pdfFormatOptions.dataFormat.normalizeUnits = (string)((RadioButton)sender).Tag;
        }

        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// This overload hands the plain notification, together with the old and new values, to the
        /// interceptor instead of raising PropertyChanged directly.
        /// </summary>
        protected void OnPropertyChanged(string propertyName, object before, object after)
        {
            Action notify = () => OnPropertyChanged(propertyName);
            PropertyChangedNotificationInterceptor.Intercept(this, notify, propertyName, before, after);
        }
    }
}
