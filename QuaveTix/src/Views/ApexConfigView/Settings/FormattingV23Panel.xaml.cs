/*
 * Keeps a settings panel's check boxes and radio buttons in step with the print, CSV and PDF
 * output options of a 2.3 output parameter object held in the view model's Settings. When the
 * DataContext changes, OnDataContextChanged copies rawNorm, normalizeUnits and recordFormat into
 * the controls while IsDataContextChanged is true, and that flag makes the raw/norm and unit
 * handlers skip their write-back. Those Checked handlers write user choices back and, for CSV and
 * PDF, rewrite the configured column lists so that the channel columns match the chosen mode and
 * unit. The Edit buttons build candidate field lists from library defaults plus the view model's
 * data tags and open a selector beside the current list. The password buttons store an encrypted
 * password and IV, or clear both.
 */
using BrivaTia.v200.Concretes;
using BrivaTia.v230.Concretes;
using QuaveTix.ViewModels;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Database.Model;
using QuaveTix.Helpers;
using InstrumentSettingsOutputParamV23 = BrivaTia.v230.Concretes.InstrumentSettingsOutputParam;
using InstrumentSettingsV26 = BrivaTia.v260.Concretes.InstrumentSettings;

namespace QuaveTix.Views.ApexConfigView.Settings
{
    public partial class FormattingV23Panel
    {
        /// <summary>
        /// This is null when the DataContext is not an GalriNorViewModelBase, and every handler
        /// returns in that case.
        /// </summary>
        private GalriNorViewModelBase GalriNorViewModel => DataContext as GalriNorViewModelBase;

        /// <summary>
        /// True only while OnDataContextChanged copies settings into the controls. RawNorm_Checked
        /// and NormalizeUnits_Checked return early while it is set, so the IsChecked changes made
        /// during loading are not written back and do not rewrite any column list.
        /// </summary>
        private bool IsDataContextChanged { get; set; }

        public FormattingV23Panel()
        {
            InitializeComponent();

            // Subscribing after InitializeComponent means the named controls exist by the time the
            // handler fills them. The handler runs again on each later DataContext change, so the
            // panel is refilled from whatever settings the new context holds.
            DataContextChanged += OnDataContextChanged;
        }

        private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // The as-cast yields null when the output parameter is not the 2.3 type, and the guard
            // below then leaves every control untouched.
            var outputParam = GalriNorViewModel?.Settings?.outputParam as InstrumentSettingsOutputParamV23;

            // All three dataFormat objects must exist because the switches below dereference each
            // one without further checks. Returning here also leaves IsDataContextChanged false.
            if (outputParam?.printOptions?.dataFormat == null || outputParam.csvFormatOptions?.dataFormat == null || outputParam.pdfFormatOptions?.dataFormat == null)
            {
                return;
            }

            // Set before any IsChecked assignment so that Checked events raised by these
            // assignments are ignored by the write-back handlers; it is cleared at the end of this
            // method.
            IsDataContextChanged = true;

            // Print
            switch (outputParam.printOptions.dataFormat.rawNorm)
            {
                // The print cases only ever check boxes and never clear one. A value other than
                // the three listed leaves both print boxes as they were.
                case "rawAndNorm":
                    Print_RawNorm_Raw.IsChecked = true;
                    Print_RawNorm_Normalized.IsChecked = true;
                    break;
                case "raw":
                    Print_RawNorm_Raw.IsChecked = true;
                    break;
                case "norm":
                    Print_RawNorm_Normalized.IsChecked = true;
                    break;
            }

            // Csv
            switch (outputParam.csvFormatOptions.dataFormat.rawNorm)
            {
                // The CSV cases set both boxes explicitly, so 'raw' clears Normalized and 'norm'
                // clears Raw; an unrecognized value leaves both unchanged.
                case "rawAndNorm":
                    Csv_RawNorm_Raw.IsChecked = true;
                    Csv_RawNorm_Normalized.IsChecked = true;
                    break;
                case "raw":
                    Csv_RawNorm_Raw.IsChecked = true;
                    Csv_RawNorm_Normalized.IsChecked = false;
                    break;
                case "norm":
                    Csv_RawNorm_Raw.IsChecked = false;
                    Csv_RawNorm_Normalized.IsChecked = true;
                    break;
            }

            // Pdf
            switch (outputParam.pdfFormatOptions.dataFormat.rawNorm)
            {
                // Same mapping as the CSV block, applied to the PDF boxes.
                case "rawAndNorm":
                    Pdf_RawNorm_Raw.IsChecked = true;
                    Pdf_RawNorm_Normalized.IsChecked = true;
                    break;
                case "raw":
                    Pdf_RawNorm_Raw.IsChecked = true;
                    Pdf_RawNorm_Normalized.IsChecked = false;
                    break;
                case "norm":
                    Pdf_RawNorm_Raw.IsChecked = false;
                    Pdf_RawNorm_Normalized.IsChecked = true;
                    break;
            }

            // Normalize units.
            var printNormalizeUnitsRadioButton = new[] { Print_NormalizeUnits_FT3, Print_NormalizeUnits_M3, Print_NormalizeUnits_L }.FirstOrDefault(radioButton =>
                (string)radioButton.Tag == outputParam.printOptions.dataFormat.normalizeUnits);
            // The button is found by comparing its Tag string with the stored unit; for example, a
            // stored 'm³' selects the button whose Tag is 'm³'. When nothing matches, no button is
            // changed and the previous selection stays.
            if (printNormalizeUnitsRadioButton != null)
            {
                printNormalizeUnitsRadioButton.IsChecked = true;
            }

            // The CSV and PDF unit groups are matched the same way. Each group is looked up on its
            // own, so the three outputs can hold different units.
            var csvNormalizeUnitsRadioButton = new[] { Csv_NormalizeUnits_FT3, Csv_NormalizeUnits_M3, Csv_NormalizeUnits_L }.FirstOrDefault(radioButton =>
                (string)radioButton.Tag == outputParam.csvFormatOptions.dataFormat.normalizeUnits);
            if (csvNormalizeUnitsRadioButton != null)
            {
                csvNormalizeUnitsRadioButton.IsChecked = true;
            }

            var pdfNormalizeUnitsRadioButton = new[] { Pdf_NormalizeUnits_FT3, Pdf_NormalizeUnits_M3, Pdf_NormalizeUnits_L }.FirstOrDefault(radioButton =>
                (string)radioButton.Tag == outputParam.pdfFormatOptions.dataFormat.normalizeUnits);
            if (pdfNormalizeUnitsRadioButton != null)
            {
                pdfNormalizeUnitsRadioButton.IsChecked = true;
            }

            // Only the two exact record-format strings are recognized; any other value leaves both
            // record-format buttons as they were.
            switch (outputParam.pdfFormatOptions.recordFormat)
            {
                case "Printer Emulation":
                   RadioButtonFormattingPanelPdfRecordFormatPrinterEmulation.IsChecked = true;
                    break;
                case "Data Table":
                    RadioButtonFormattingPanelPdfRecordFormatDataTable.IsChecked = true;
                    break;
            }

            IsDataContextChanged = false;
        }

        /// <summary>
        /// Writes the raw/normalized choice back into the matching output options. For print, the
        /// sender alone decides the value. For CSV and PDF, the value comes from both boxes of that
        /// output, and the column list is then pruned to fit it.
        /// </summary>
        private void RawNorm_Checked(object sender, RoutedEventArgs e)
        {
            var outputParam = GalriNorViewModel?.Settings?.outputParam as InstrumentSettingsOutputParamV23;

            // The same null guard as the load path, plus IsDataContextChanged, so changes made
            // while the panel is being filled are not treated as user edits.
            if (outputParam?.printOptions?.dataFormat == null || outputParam.csvFormatOptions?.dataFormat == null || outputParam.pdfFormatOptions?.dataFormat == null || IsDataContextChanged)
            {
                return;
            }

            // The cast to ToggleButton accepts both check boxes and radio buttons; any other
            // sender is ignored.
            var radioButton = sender as ToggleButton;

            if (radioButton == null)
            {
                return;
            }

            // Make sure there is a least one option checked each time.
            if (!(Csv_RawNorm_Raw.IsChecked == true || Csv_RawNorm_Normalized.IsChecked == true))
            {
                // This runs for every sender, including print ones, so the CSV and PDF pairs are
                // both forced to keep at least Raw checked before any value is computed below.
                Csv_RawNorm_Raw.IsChecked = true;
            }

            if (!(Pdf_RawNorm_Raw.IsChecked == true || Pdf_RawNorm_Normalized.IsChecked == true))
            {
                Pdf_RawNorm_Raw.IsChecked = true;
            }

            // Print writes only 'raw' or 'norm', chosen by the sender, never 'rawAndNorm', and its
            // column list is not touched.
            if (radioButton == Print_RawNorm_Raw)
            {
                outputParam.printOptions.dataFormat.rawNorm = "raw";
            }
            else if (radioButton == Print_RawNorm_Normalized)
            {
                outputParam.printOptions.dataFormat.rawNorm = "norm";
            }
            else if (radioButton == Csv_RawNorm_Raw || radioButton == Csv_RawNorm_Normalized)
            {
                // Nested conditional over both boxes. Raw and Normalized both checked gives
                // 'rawAndNorm', only Raw gives 'raw', only Normalized gives 'norm', and neither
                // falls back to 'raw'.
                string rawNorm = Csv_RawNorm_Raw.IsChecked == true ? Csv_RawNorm_Normalized.IsChecked == true ? "rawAndNorm" : "raw" :
                    Csv_RawNorm_Normalized.IsChecked == true ? "norm" : "raw";

                // Returning when the stored value already matches leaves the column list as it is.
                if (outputParam.csvFormatOptions.dataFormat.rawNorm == rawNorm)
                {
                    return;
                }

                outputParam.csvFormatOptions.dataFormat.rawNorm = rawNorm;

                // Switching to 'raw' removes every column whose type starts with 'channelNorm',
                // and switching to 'norm' removes every plain 'channel' column. 'rawAndNorm'
                // removes nothing and adds nothing back. ToList takes a snapshot so the collection
                // can be changed inside the loop.
                switch (rawNorm)
                {
                    case "raw":
                        { foreach (var normChannel in outputParam.csvFormatOptions.columnFormat.Where(c => c.type.StartsWith("channelNorm")).ToList())
                            {
                                outputParam.csvFormatOptions.columnFormat.Remove(normChannel);
                            }

                            break;
                        }
                    case "norm":
                        {
                            foreach (var normChannel in outputParam.csvFormatOptions.columnFormat.Where(c => c.type == "channel").ToList())
                            {
                                outputParam.csvFormatOptions.columnFormat.Remove(normChannel);
                            }

                            break;
                        }
                }
            }
            else if (radioButton == Pdf_RawNorm_Raw || radioButton == Pdf_RawNorm_Normalized)
            {
                // Same computation, early return and pruning as the CSV branch, applied to the PDF
                // options and their column list.
                string rawNorm = Pdf_RawNorm_Raw.IsChecked == true ? Pdf_RawNorm_Normalized.IsChecked == true ? "rawAndNorm" : "raw" :
                    Pdf_RawNorm_Normalized.IsChecked == true ? "norm" : "raw";

                if (outputParam.pdfFormatOptions.dataFormat.rawNorm == rawNorm)
                {
                    return;
                }

                outputParam.pdfFormatOptions.dataFormat.rawNorm = rawNorm;

                switch (rawNorm)
                {
                    case "raw":
                        {
                            foreach (var normChannel in outputParam.pdfFormatOptions.columnFormat.Where(c => c.type.StartsWith("channelNorm")).ToList())
                            {
                                outputParam.pdfFormatOptions.columnFormat.Remove(normChannel);
                            }

                            break;
                        }
                    case "norm":
                        {
                            foreach (var normChannel in outputParam.pdfFormatOptions.columnFormat.Where(c => c.type == "channel").ToList())
                            {
                                outputParam.pdfFormatOptions.columnFormat.Remove(normChannel);
                            }

                            break;
                        }
                }
            }
        }

        /// <summary>
        /// Stores the unit carried by the sender's Tag in the output that the button belongs to.
        /// For CSV and PDF, it also retypes and relabels the normalized channel columns already in
        /// that output's list.
        /// </summary>
        private void NormalizeUnits_Checked(object sender, RoutedEventArgs e)
        {
            var outputParam = GalriNorViewModel?.Settings?.outputParam as InstrumentSettingsOutputParamV23;

            if (outputParam?.printOptions?.dataFormat == null || outputParam.csvFormatOptions?.dataFormat == null || outputParam.pdfFormatOptions?.dataFormat == null || IsDataContextChanged)
            {
                return;
            }

            var radioButton = sender as RadioButton;

            if (radioButton == null)
            {
                return;
            }

            // The Tag holds the unit value itself; a button without a string Tag is ignored.
            var normalizeUnits = radioButton.Tag as string;

            if (normalizeUnits == null)
            {
                return;
            }

            if (radioButton == Print_NormalizeUnits_FT3 || radioButton == Print_NormalizeUnits_M3 || radioButton == Print_NormalizeUnits_L)
            {
                outputParam.printOptions.dataFormat.normalizeUnits = normalizeUnits;
            }
            else if (radioButton == Csv_NormalizeUnits_FT3 || radioButton == Csv_NormalizeUnits_M3 || radioButton == Csv_NormalizeUnits_L)
            {
                // When the unit is unchanged, the column list is left alone.
                if (outputParam.csvFormatOptions.dataFormat.normalizeUnits == normalizeUnits)
                {
                    return;
                }

                outputParam.csvFormatOptions.dataFormat.normalizeUnits = normalizeUnits;

                string typeString = null, unitString = null;

                // Each unit maps to a column type and a label suffix; for example, 'm³' gives type
                // 'channelNormM3' and suffix '/m³'.
                switch (normalizeUnits)
                {
                    case "ft³":
                        typeString = "channelNormFt3";
                        unitString = "/ft³";
                        break;
                    case "m³":
                        typeString = "channelNormM3";
                        unitString = "/m³";
                        break;
                    case "L":
                        typeString = "channelNormL";
                        unitString = "/L";
                        break;
                }

                // Every normalized column is retyped and relabeled from its fieldName. A column
                // with fieldName 'Ch1' and type 'channelNormFt3' becomes type 'channelNormL' with
                // visibleName 'Ch1/L' after L is chosen. Raw 'channel' columns are not touched.
                foreach (var normChannels in outputParam.csvFormatOptions.columnFormat.Where(c => c.type.StartsWith("channelNorm")).ToList())
                {
                    normChannels.type = typeString;
                    normChannels.visibleName = normChannels.fieldName + unitString;
                }
            }
            else if (radioButton == Pdf_NormalizeUnits_FT3 || radioButton == Pdf_NormalizeUnits_M3 || radioButton == Pdf_NormalizeUnits_L)
            {
                // PDF follows the same steps as CSV, against its own options and column list.
                if (outputParam.pdfFormatOptions.dataFormat.normalizeUnits == normalizeUnits)
                {
                    return;
                }

                outputParam.pdfFormatOptions.dataFormat.normalizeUnits = normalizeUnits;

                string typeString = null, unitString = null;

                switch (normalizeUnits)
                {
                    case "ft³":
                        typeString = "channelNormFt3";
                        unitString = "/ft³";
                        break;
                    case "m³":
                        typeString = "channelNormM3";
                        unitString = "/m³";
                        break;
                    case "L":
                        typeString = "channelNormL";
                        unitString = "/L";
                        break;
                }

                foreach (var normChannels in outputParam.pdfFormatOptions.columnFormat.Where(c => c.type.StartsWith("channelNorm")).ToList())
                {
                    normChannels.type = typeString;
                    normChannels.visibleName = normChannels.fieldName + unitString;
                }
            }
        }

        /// <summary>
        /// Asks for a file password in an overlay and stores it encrypted in
        /// csvFormatOptions.filePassword.
        /// </summary>
        private void SetXlsxFilePassword_OnClick(object sender, RoutedEventArgs e)
        {
            var outputParam = GalriNorViewModel?.Settings?.outputParam as InstrumentSettingsOutputParamV23;

            // The filePassword object must already exist; this handler only overwrites its two
            // fields and never creates it.
            if (outputParam?.csvFormatOptions?.filePassword == null)
            {
                return;
            }

            // A new container is made on each click, starting empty, and becomes the password
            // control's DataContext. OnClick reads the password from this container.
            PasswordContainer passwordContainer = new PasswordContainer() { Password = string.Empty };

            EnterPasswordControl passwordControl = new EnterPasswordControl()
            {
                DataContext = passwordContainer
            };

            // Local function passed to ShowOverlay as a callback. It captures outputParam, the
            // container and the control, and does nothing unless the control's Result is OK.
            void OnClick()
            {
                if (passwordControl.Result != System.Windows.Forms.DialogResult.OK)
                {
                    return;
                }

                // No Password.
                if (string.IsNullOrEmpty(passwordContainer.Password))
                {
                    // An empty or null entry clears both the stored password and the IV, removing
                    // any password set earlier.
                    outputParam.csvFormatOptions.filePassword.password = null;
                    outputParam.csvFormatOptions.filePassword.iv = null;
                    return;
                }

                // EncryptFilePassword returns the encrypted password and the IV as a pair. Both
                // fields are written together, so the stored pair always comes from the same call.
                var (password, iv) = BrivaTia.v101.GalriNorPasswords.EncryptFilePassword(passwordContainer.Password);
                outputParam.csvFormatOptions.filePassword.password = password;
                outputParam.csvFormatOptions.filePassword.iv = iv;
            }

            passwordControl.ShowOverlay(OnClick);
        }

        /// <summary>
        /// Same flow as the CSV password handler, writing to pdfFormatOptions.filePassword instead.
        /// </summary>
        private void SetPdfFilePassword_OnClick(object sender, RoutedEventArgs e)
        {
            var outputParam = GalriNorViewModel?.Settings?.outputParam as InstrumentSettingsOutputParamV23;

            if (outputParam?.pdfFormatOptions?.filePassword == null)
            {
                return;
            }

            PasswordContainer passwordContainer = new PasswordContainer() { Password = string.Empty };

            EnterPasswordControl passwordControl = new EnterPasswordControl()
            {
                DataContext = passwordContainer
            };

            void OnClick()
            {
                if (passwordControl.Result != System.Windows.Forms.DialogResult.OK)
                {
                    return;
                }

                // No Password.
                if (string.IsNullOrEmpty(passwordContainer.Password))
                {
                    outputParam.pdfFormatOptions.filePassword.password = null;
                    outputParam.pdfFormatOptions.filePassword.iv = null;
                    return;
                }

                var (password, iv) = BrivaTia.v101.GalriNorPasswords.EncryptFilePassword(passwordContainer.Password);
                outputParam.pdfFormatOptions.filePassword.password = password;
                outputParam.pdfFormatOptions.filePassword.iv = iv;
            }

            passwordControl.ShowOverlay(OnClick);
        }

        /// <summary>
        /// Any sender other than the Data Table button counts as Printer Emulation. The handler
        /// shows the matching preview image and hides the other, then stores the string. It does
        /// not consult IsDataContextChanged.
        /// </summary>
        private void RadioButtonFormattingPanelPdfRecordFormat_OnChecked(object sender, RoutedEventArgs e)
        {
            // The pattern match both casts and null-checks the output parameter. pdfFormatOptions
            // is assumed to be non-null by the assignment at the end.
            if (!(GalriNorViewModel?.Settings?.outputParam is InstrumentSettingsOutputParamV23 outputParam))
            {
                return;
            }

            var recordFormat = sender == RadioButtonFormattingPanelPdfRecordFormatDataTable ? "Data Table" : "Printer Emulation";

            if (recordFormat == "Data Table")
            {
                ImageDataTableReport.Visibility = Visibility.Visible;
                ImageOnBoardPrinterReport.Visibility = Visibility.Collapsed;
            }
            else
            {
                ImageDataTableReport.Visibility = Visibility.Collapsed;
                ImageOnBoardPrinterReport.Visibility = Visibility.Visible;
            }
            
            outputParam.pdfFormatOptions.recordFormat = recordFormat;
        }

        private void EditPrintFileHeader_OnClick(object sender, RoutedEventArgs e)
        {
            var outputParam = GalriNorViewModel?.Settings?.outputParam as InstrumentSettingsOutputParamV23;

            if (outputParam == null)
            {
                return;
            }

            // A fresh default PrintOptions supplies the candidates, so the choices do not depend
            // on what the current settings already hold.
            ObservableCollection<CsvField> fieldCollection = new ObservableCollection<CsvField>(BrivaTia.v230.Concretes.PrintOptions.CreateDefault().headerFormat);

            FormattingOptionSelectorWindow formattingOptionSelectorWindow = new FormattingOptionSelectorWindow();
            formattingOptionSelectorWindow.FormattingOptionSelector.SetDataSource(fieldCollection, outputParam.printOptions.headerFormat);
            formattingOptionSelectorWindow.ShowOverlay();
        }

        /// <summary>
        /// Builds the print column candidates. These are the default columns, an added Temp (°F)
        /// right after Temp (°C), an optional start-time column labeled 'Date Start', and then one
        /// 'dataTag' column per view model data tag.
        /// </summary>
        private void EditPrintColumnFormat_OnClick(object sender, RoutedEventArgs e)
        {
            var outputParam = GalriNorViewModel?.Settings?.outputParam as InstrumentSettingsOutputParamV23;

            if (outputParam == null)
            {
                return;
            }

            var printOptions = BrivaTia.v230.Concretes.PrintOptions.CreateDefault();

            var tempFarhetFormat = printOptions.columnFormat.FirstOrDefault(c => c.type == "static" && c.fieldName == "Temp (°C)");

            if(tempFarhetFormat != null)
            {
                // Inserting at index + 1 places °F right after °C. For example, with °C at index
                // 4, °F goes to index 5 and every later column shifts by one.
                var tempCelsiusCsvFieldIndex = printOptions.columnFormat.IndexOf(tempFarhetFormat);

                printOptions.columnFormat.Insert(tempCelsiusCsvFieldIndex + 1, new CsvField()
                {
                    type = "static",
                    fieldName = "Temp (°F)",
                    visibleName = "Temp (°F)"
                });
            }

            // The start-time column is appended after the default columns but before the data tags
            // are concatenated.
            AddStartTimeToFormatOptions(printOptions.columnFormat, "Date Start");
           
            // Concat keeps the default columns first and the data tags after them.
            // GalriNorViewModel.DataTags must be non-null here.
            ObservableCollection<CsvField> fieldCollection = new ObservableCollection<CsvField>(printOptions.columnFormat.Concat(GalriNorViewModel.DataTags.Select(dataTag => new CsvField()
            {
                type = "dataTag",
                fieldName = dataTag.Name,
                visibleName = dataTag.Name
            })));

            FormattingOptionSelectorWindow formattingOptionSelectorWindow = new FormattingOptionSelectorWindow();
            formattingOptionSelectorWindow.FormattingOptionSelector.SetDataSource(fieldCollection, outputParam.printOptions.columnFormat);
            formattingOptionSelectorWindow.ShowOverlay();
        }

        private void EditPrintStatistics_OnClick(object sender, RoutedEventArgs e)
        {
            var outputParam = GalriNorViewModel?.Settings?.outputParam as InstrumentSettingsOutputParamV23;

            if (outputParam == null)
            {
                return;
            }

            // The candidates are the default print summary fields, paired with the current
            // printOptions.summaryFormat.
            ObservableCollection<CsvField> fieldCollection = new ObservableCollection<CsvField>(BrivaTia.v230.Concretes.PrintOptions.CreateDefault().summaryFormat);

            FormattingOptionSelectorWindow formattingOptionSelectorWindow = new FormattingOptionSelectorWindow();
            formattingOptionSelectorWindow.FormattingOptionSelector.SetDataSource(fieldCollection, outputParam.printOptions.summaryFormat);
            formattingOptionSelectorWindow.ShowOverlay();
        }

        private void EditCsvFileHeader_OnClick(object sender, RoutedEventArgs e)
        {
            var outputParam = GalriNorViewModel?.Settings?.outputParam as InstrumentSettingsOutputParamV23;

            if (outputParam == null)
            {
                return;
            }

            // The first CreateDefault argument tells whether the configuration is Apex. It uses
            // the view model's Type when that is set; otherwise it uses the calibration's model
            // when a calibration exists, and otherwise the instrument's model name. The decimal
            // mark comes from the display settings.
            ObservableCollection<CsvField> fieldCollection = new ObservableCollection<CsvField>(CsvFormatOptions.CreateDefault(
                (GalriNorViewModel.Type ?? (GalriNorViewModel.Calibration != null ? GalriNorViewModel.Calibration.InstrumentParam?.Model : GalriNorViewModel.Instrument.InstrumentInfo?.ModelName)) == ConfigurationType.Apex.ToString(), true, true, decimalMark: GalriNorViewModel.Settings.displayParam.decimalMark).headerFormat);

            FormattingOptionSelectorWindow formattingOptionSelectorWindow = new FormattingOptionSelectorWindow();
            formattingOptionSelectorWindow.FormattingOptionSelector.SetDataSource(fieldCollection, outputParam.csvFormatOptions.headerFormat);
            formattingOptionSelectorWindow.ShowOverlay();
        }

        /// <summary>
        /// Builds CSV column candidates that follow the current raw/normalized mode. These are the
        /// defaults, Temp (°F) after Temp (°C), an optional start-time column, normalized channel
        /// columns when they apply, and then the data tags.
        /// </summary>
        private void EditCsvColumnFormat_OnClick(object sender, RoutedEventArgs e)
        {
            var outputParam = GalriNorViewModel?.Settings?.outputParam as InstrumentSettingsOutputParamV23;

            if (outputParam == null)
            {
                return;
            }

            // Uses the same Apex test and decimal mark as the CSV header handler.
            var csvFormatOptions = CsvFormatOptions.CreateDefault((GalriNorViewModel.Type ??
                (GalriNorViewModel.Calibration != null ? GalriNorViewModel.Calibration.InstrumentParam?.Model : GalriNorViewModel.Instrument.InstrumentInfo?.ModelName)) == ConfigurationType.Apex.ToString(), true, true, decimalMark: GalriNorViewModel.Settings.displayParam.decimalMark);
            // Add Temp (F)
            var tempCelsiusCsvField = csvFormatOptions.columnFormat.FirstOrDefault(c => c.type == "static" && c.fieldName == "Temp (°C)");

            if (tempCelsiusCsvField != null)
            {
                var tempCelsiusCsvFieldIndex = csvFormatOptions.columnFormat.IndexOf(tempCelsiusCsvField);

                csvFormatOptions.columnFormat.Insert(tempCelsiusCsvFieldIndex + 1, new CsvField()
                {
                    type = "static",
                    fieldName = "Temp (°F)",
                    visibleName = "Temp (°F)"
                });
            }

            AddStartTimeToFormatOptions(csvFormatOptions.columnFormat, "Start Time");

            // Snapshot of the raw channel columns, taken before any normalized column is inserted,
            // so the loops below walk only the original channels.
            var channelCsvFields = csvFormatOptions.columnFormat.Where(c => c.type == "channel").ToList();

            // Normalized columns are offered only for 'norm' and 'rawAndNorm'; 'raw' or a missing
            // dataFormat keeps just the raw channels.
            if (outputParam.csvFormatOptions.dataFormat?.rawNorm == "norm" || outputParam.csvFormatOptions.dataFormat?.rawNorm == "rawAndNorm")
            {
                string typeString = null, unitString = null;

                switch (outputParam.csvFormatOptions.dataFormat.normalizeUnits)
                {
                    case "ft³":
                        typeString = "channelNormFt3";
                        unitString = "/ft³";
                        break;
                    case "m³":
                        typeString = "channelNormM3";
                        unitString = "/m³";
                        break;
                    case "L":
                        typeString = "channelNormL";
                        unitString = "/L";
                        break;
                }

                // An unknown or missing normalizeUnits leaves typeString null, and then no
                // normalized column is added.
                if (typeString != null)
                {
                    foreach (var channelCsvField in channelCsvFields)
                    {
                        // IndexOf is recomputed for each channel because earlier inserts shift
                        // positions. Channels A and B with unit m³ become A, A/m³, B, B/m³.
                        var insertIndex = csvFormatOptions.columnFormat.IndexOf(channelCsvField);

                        var normChannelCsvField = new CsvField()
                        {
                            type = typeString,
                            index = channelCsvField.index,
                            fieldName = channelCsvField.fieldName,
                            visibleName = channelCsvField.fieldName + unitString
                        };
                        csvFormatOptions.columnFormat.Insert(insertIndex + 1, normChannelCsvField);
                    }
                }
            }

            // For 'norm', the raw channels are then removed, so the example above ends as A/m³,
            // B/m³. For 'rawAndNorm', both kinds stay.
            if (outputParam.csvFormatOptions.dataFormat?.rawNorm == "norm")
            {
                foreach (var channelCsvField in channelCsvFields)
                {
                    csvFormatOptions.columnFormat.Remove(channelCsvField);
                }
            }

            ObservableCollection<CsvField> fieldCollection = new ObservableCollection<CsvField>(csvFormatOptions.columnFormat.Concat(GalriNorViewModel.DataTags.Select(dataTag => new CsvField()
            {
                type = "dataTag",
                fieldName = dataTag.Name,
                visibleName = dataTag.Name
            })));

            FormattingOptionSelectorWindow formattingOptionSelectorWindow = new FormattingOptionSelectorWindow();
            // The candidates are paired with the live csvFormatOptions.columnFormat, the same list
            // that RawNorm_Checked and NormalizeUnits_Checked prune and retype.
            formattingOptionSelectorWindow.FormattingOptionSelector.SetDataSource(fieldCollection, outputParam.csvFormatOptions.columnFormat);
            formattingOptionSelectorWindow.ShowOverlay();
        }

        private void EditPdfFileHeader_OnClick(object sender, RoutedEventArgs e)
        {
            var outputParam = GalriNorViewModel?.Settings?.outputParam as InstrumentSettingsOutputParamV23;

            if (outputParam == null)
            {
                return;
            }

            // Builds candidates the same way as the CSV header handler, using the PDF defaults and
            // headerFormat.
            ObservableCollection<CsvField> fieldCollection = new ObservableCollection<CsvField>(PdfFormatOptions.CreateDefault(
                (GalriNorViewModel.Type ?? (GalriNorViewModel.Calibration != null ? GalriNorViewModel.Calibration.InstrumentParam?.Model : GalriNorViewModel.Instrument.InstrumentInfo?.ModelName)) == ConfigurationType.Apex.ToString(), true, true, decimalMark: GalriNorViewModel.Settings.displayParam.decimalMark).headerFormat);

            FormattingOptionSelectorWindow formattingOptionSelectorWindow = new FormattingOptionSelectorWindow();
            formattingOptionSelectorWindow.FormattingOptionSelector.SetDataSource(fieldCollection, outputParam.pdfFormatOptions.headerFormat);
            formattingOptionSelectorWindow.ShowOverlay();
        }

        /// <summary>
        /// Mirrors the CSV column handler for PDF, except that each added column carries a
        /// cellWidthSize. Temp (°F) and the normalized channels get 63.5, and the start-time and
        /// data-tag columns get 127.
        /// </summary>
        private void EditPdfColumnFormat_OnClick(object sender, RoutedEventArgs e)
        {
            var outputParam = GalriNorViewModel?.Settings?.outputParam as InstrumentSettingsOutputParamV23;

            if (outputParam == null)
            {
                return;
            }

            var pdfFormatOptions = PdfFormatOptions.CreateDefault((GalriNorViewModel.Type ??
                (GalriNorViewModel.Calibration != null ? GalriNorViewModel.Calibration.InstrumentParam?.Model : GalriNorViewModel.Instrument.InstrumentInfo?.ModelName)) == ConfigurationType.Apex.ToString(), true, true, decimalMark: GalriNorViewModel.Settings.displayParam.decimalMark);
            // Add Temp (F)
            var tempCelsiusCsvField = pdfFormatOptions.columnFormat.FirstOrDefault(c => c.type == "static" && c.fieldName == "Temp (°C)");

            if (tempCelsiusCsvField != null)
            {
                var tempCelsiusCsvFieldIndex = pdfFormatOptions.columnFormat.IndexOf(tempCelsiusCsvField);

                pdfFormatOptions.columnFormat.Insert(tempCelsiusCsvFieldIndex + 1, new CsvField()
                {
                    type = "static",
                    fieldName = "Temp (°F)",
                    visibleName = "Temp (°F)",
                    cellWidthSize = 63.5
                });
            }

            AddStartTimeToFormatOptions(pdfFormatOptions.columnFormat, "Start Time", 127);

            var channelCsvFields = pdfFormatOptions.columnFormat.Where(c => c.type == "channel").ToList();

            if (outputParam.pdfFormatOptions.dataFormat?.rawNorm == "norm" || outputParam.pdfFormatOptions.dataFormat?.rawNorm == "rawAndNorm")
            {
                string typeString = null, unitString = null;

                switch (outputParam.pdfFormatOptions.dataFormat.normalizeUnits)
                {
                    case "ft³":
                        typeString = "channelNormFt3";
                        unitString = "/ft³";
                        break;
                    case "m³":
                        typeString = "channelNormM3";
                        unitString = "/m³";
                        break;
                    case "L":
                        typeString = "channelNormL";
                        unitString = "/L";
                        break;
                }

                if (typeString != null)
                {
                    foreach (var channelCsvField in channelCsvFields)
                    {
                        var insertIndex = pdfFormatOptions.columnFormat.IndexOf(channelCsvField);

                        var normChannelCsvField = new CsvField()
                        {
                            type = typeString,
                            index = channelCsvField.index,
                            fieldName = channelCsvField.fieldName,
                            visibleName = channelCsvField.fieldName + unitString,
                            cellWidthSize = 63.5
                        };
                        pdfFormatOptions.columnFormat.Insert(insertIndex + 1, normChannelCsvField);
                    }
                }
            }

            // As in the CSV handler, 'norm' drops the raw channel columns after the normalized
            // ones are in place.
            if (outputParam.pdfFormatOptions.dataFormat?.rawNorm == "norm")
            {
                foreach (var channelCsvField in channelCsvFields)
                {
                    pdfFormatOptions.columnFormat.Remove(channelCsvField);
                }
            }

            ObservableCollection<CsvField> fieldCollection = new ObservableCollection<CsvField>(pdfFormatOptions.columnFormat.Concat(GalriNorViewModel.DataTags.Select(dataTag => new CsvField()
            {
                type = "dataTag",
                fieldName = dataTag.Name,
                visibleName = dataTag.Name,
                cellWidthSize = 127
            })));

            FormattingOptionSelectorWindow formattingOptionSelectorWindow = new FormattingOptionSelectorWindow();
            formattingOptionSelectorWindow.FormattingOptionSelector.SetDataSource(fieldCollection, outputParam.pdfFormatOptions.columnFormat);
            formattingOptionSelectorWindow.ShowOverlay();
        }

        /// <summary>
        /// Add Start Time to the Format Options.
        /// </summary>
        /// <param name="formatCollection"> Field Format to Add Start Time. </param>
        private void AddStartTimeToFormatOptions(ObservableCollection<CsvField> formatCollection, string label = "Start Time", double? cellWidth = null)
        {
            // Adds the column only when Settings is the 2.6 settings type and its samplingParam is
            // a 2.6 SamplingParam; otherwise the collection is unchanged. fieldName is always
            // 'Start Time' and the label sets only visibleName, so print's 'Date Start' differs in
            // display text alone.
            if ((GalriNorViewModel?.Settings as InstrumentSettingsV26)?.samplingParam is BrivaTia.v260.Concretes.SamplingParam)
            {
                formatCollection.Add(new CsvField()
                {
                    type = "static",
                    fieldName = "Start Time",
                    visibleName = label,
                    cellWidthSize = cellWidth
                });
            }
        }

        /// <summary>
        /// Holds the text for the password overlay. One instance is created per click and read by
        /// that click's OnClick callback.
        /// </summary>
        private class PasswordContainer
        {
            public string Password { get; set; }
        }
    }
}
