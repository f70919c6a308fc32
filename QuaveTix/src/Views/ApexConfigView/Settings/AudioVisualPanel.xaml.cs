/*
 * Runs the display, language and output-format part of the settings editor. It holds a fixed list
 * of languages and exposes CurrentLanguage, which reads and writes the language id stored in the
 * view model's display settings. Each DataContext change rebuilds the localized
 * calibration-reminder choices and re-raises CurrentLanguage, so bindings re-read both from the
 * new settings. A change of decimal mark rewrites the column names of the print, CSV and PDF
 * output formats to match.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using BrivaTia.v200.Concretes;
using BrivaTia.v210.FixedParams;
using BrivaTia.v220.MeasurementParams;
using BrivaTia.v230.Concretes;
using BrivaTia.v230.FixedParams;
using QuaveTix.ViewModels;
using Telerik.Windows.Controls;

namespace QuaveTix.Views.ApexConfigView.Settings
{
    /// <summary>
    /// Interaction logic for AudioVisualPanel.xaml
    /// </summary>
    public partial class AudioVisualPanel : UserControl, INotifyPropertyChanged
    {
        public AudioVisualPanel()
        {
            this.InitializeComponent();
            this.DataContextChanged += OnDataContextChanged;

            // Each entry pairs the id stored in settings with an English name and a native display
            // name. The collection is fixed at construction and is the only source CurrentLanguage
            // matches against.
            LanguageComboBox.ItemsSource = SupportedLanguages = new ObservableCollection<Language>(new[]
            {
                new Language("en", "English","English"),
                new Language("es", "Spanish", "Español"),
                new Language("zh", "Chinese", "简体中文"),
                new Language("ko", "Korean", "한국어"),
                new Language("ja", "Japanese", "日本語"),
                new Language("de", "German", "Deutsch"),
                new Language("tr", "Turkish", "Türkçe"),
                new Language("th", "Thai", "ไทย"),
                new Language("pt", "Portuguese", "Português"),
                new Language("fr", "French", "Français"),
                new Language("it", "Italian", "Italiano"),
                new Language("ru", "Russian", "Русский")
            });
        }

        private ObservableCollection<Language> SupportedLanguages { get; }

        public Language CurrentLanguage
        {
            // Returns null when there is no view model or the stored id matches no supported
            // language.
            get => SupportedLanguages.FirstOrDefault(ln => ln.LanguageId == GalriNorViewModel?.Settings.displayParam.language);
            // The setter assumes a view model is attached and value is non-null. The before/after
            // values are captured around the write and passed on to the interceptor.
            set
            {
                if (Equals(CurrentLanguage, value))
                    return;
                var before = CurrentLanguage;
                GalriNorViewModel.Settings.displayParam.language = value.LanguageId;
                OnPropertyChanged(nameof(CurrentLanguage), before, CurrentLanguage);
            }
        }

        private GalriNorViewModelBase GalriNorViewModel => DataContext as GalriNorViewModelBase;

        private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // This runs on every DataContext change, so the labels come from the resources in
            // effect at that moment. Each label is paired with a day count: 0 for never, then 1,
            // 7, 14 and 30.
            CalibrationReminderComboBox.ItemsSource = new[]
            {
                new KeyValuePair<string, int>((string)TryFindResource("Label_Calibration_Reminder_Dont_Remind"), 0),
                new KeyValuePair<string, int>((string)TryFindResource("Label_Calibration_Reminder_One_Day"), 1),
                new KeyValuePair<string, int>((string)TryFindResource("Label_Calibration_Reminder_One_Week"), 7),
                new KeyValuePair<string, int>((string)TryFindResource("Label_Calibration_Reminder_Two_Weeks"), 14),
                new KeyValuePair<string, int>((string)TryFindResource("Label_Calibration_Reminder_One_Month"), 30),
            };
            // CurrentLanguage has no backing field, so bindings must be told to re-read it when
            // the settings object changes.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("CurrentLanguage"));
        }

        private void DecimalMark_OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Only the v230 output parameters carry the column formats rewritten below; for other
            // settings versions the handler does nothing.
            if ((GalriNorViewModel?.Settings?.outputParam as BrivaTia.v230.Concretes.InstrumentSettingsOutputParam) is not BrivaTia.v230.Concretes.InstrumentSettingsOutputParam outputParam)
                return;

            // A swap needs exactly one removed and one added item. The first selection, which
            // removes nothing, is therefore ignored.
            if (e.AddedItems?.Count != 1) return;
            if (e.RemovedItems?.Count != 1) return;
            if (e.RemovedItems[0] is not RadComboBoxItem oldDecimalMarkItem) return;
            if (e.AddedItems[0] is not RadComboBoxItem newDecimalMarkItem) return;
            if (oldDecimalMarkItem.Content is not string oldValue) return;
            if (newDecimalMarkItem.Content is not string newValue) return;

            // Update fieldName, and visibleName where it still matches the default,
            // in "printOptions.columnFormat", "csvFormatOptions.columnFormat" and "pdfFormatOptions.columnFormat"
            var allFields = outputParam.printOptions.columnFormat
                .Concat(outputParam.csvFormatOptions.columnFormat)
                .Concat(outputParam.pdfFormatOptions.columnFormat);

            // For normalized channel types, the default visible name is the field name plus a unit
            // suffix. For example, with "." replaced by ",", a channelNormM3 field "PM2.5" whose
            // visibleName is "PM2.5/m³" becomes "PM2,5" with "PM2,5/m³".
            foreach (var field in allFields)
            {
                var normFieldName = field.fieldName;
                switch (field.type)
                {
                    case "channelNormFt3":
                        normFieldName += "/ft³";
                        break;
                    case "channelNormM3":
                        normFieldName += "/m³";
                        break;
                    case "channelNormL":
                        normFieldName += "/L";
                        break;
                }

                // Update visibleName
                if (field.visibleName == normFieldName)
                    field.visibleName = field.visibleName.Replace(oldValue, newValue);

                // Update fieldName
                field.fieldName = field.fieldName.Replace(oldValue, newValue);
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged(string propertyName) => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        
        protected void OnPropertyChanged(string propertyName, object before, object after)
        {
            // Both overloads raise the same PropertyChanged event. This one routes the raise
            // through the interceptor together with the old and new values.
            PropertyChangedNotificationInterceptor.Intercept(this, () => OnPropertyChanged(propertyName), propertyName, before, after);
        }

        /// <summary>
        /// LanguageId is the value compared with and written to displayParam.language. DisplayName
        /// holds the language's own name.
        /// </summary>
        public class Language
        {
            public string LanguageId { get; set; }
            public string EnglishTranslation { get; set; }
            public string DisplayName { get; set; }

            public Language(string id, string englishTranslation, string displayName)
            {
                LanguageId = id;
                EnglishTranslation = englishTranslation;
                DisplayName = displayName;
            }
        }
    }
}
