/*
 * Hosts a WPF settings panel where the user picks a device time zone from a fixed table, and which
 * sets up the date-format and NTP controls for the view model found in its DataContext. The
 * selected zone is not stored in the panel: TimeZone reads and writes the offset and IANA locale
 * held in the view model's dateTimeParam settings, and maps them back to a table entry on every
 * read. Most property changes go through OnPropertyChanged, which passes before and after values
 * to PropertyChangedNotificationInterceptor. DataContext changes and the system-time button raise
 * PropertyChanged for TimeZone directly, so bindings re-read it. The constructor builds the table
 * once, and each DataContext change reapplies NTP visibility and the date-format options.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using BrivaTia.Communication;
using QuaveTix.ViewModels;
using TimeZoneConverter;

namespace QuaveTix.Views.ApexConfigView.Settings
{
    /// <summary>
    /// Interaction logic for TimePanel.xaml
    /// </summary>
    public partial class TimePanel : UserControl, System.ComponentModel.INotifyPropertyChanged
    {
        /// <summary>
        /// One selectable table entry; several entries can share an Offset and differ only by
        /// Locale, which is what lets the TimeZone getter tell them apart.
        /// </summary>
        public class CustomTimeZone
        {
            /// <summary>
            /// Offset is encoded as hours times 100 plus minutes, signed as a whole: UTC-09:30 is
            /// -930 and UTC+05:45 is 545, the same encoding OnSetToSystemTime computes from the
            /// system zone.
            /// </summary>
            public int Offset { get; set; }
            public string OffsetName { get; set; }
            public string Locale { get; set; }

            /// <summary>
            /// Label shown in the dropdown, e.g. "UTC+05:30 (IST)" and "Asia/Kolkata" joined by a
            /// space.
            /// </summary>
            public string DisplayName => OffsetName + " " + Locale;
        
            public CustomTimeZone(int offset, string offsetName, string locale)
            {
                Offset = offset;
                OffsetName = offsetName;
                Locale = locale;
            }
        }
        
        /// <summary>
        /// Replaced by LoadTimeZones in the constructor, so the initial empty collection is only a
        /// placeholder until that call.
        /// </summary>
        private ObservableCollection<CustomTimeZone> _availableTimeZones = new ObservableCollection<CustomTimeZone>();

        public TimePanel()
        {
            InitializeComponent();

            // Subscribed before the table is loaded; the handler re-raises TimeZone because the
            // selection is derived from whatever view model the new DataContext holds.
            DataContextChanged += TimePanel_DataContextChanged;

            LoadTimeZones();
        }

        public ObservableCollection<CustomTimeZone> AvailableTimeZones
        {
            get { return _availableTimeZones; }
            set
            {
                // Reference comparison, so assigning the same collection instance raises no
                // notifications.
                if (Equals(_availableTimeZones, value)) return;

                // Both old values are captured before the swap because TimeZone is computed from
                // the list, so replacing the list can change the selected entry as well.
                var availableTimeZonesBefore = (Object) AvailableTimeZones;
                var timeZoneBefore = (Object) TimeZone;
                _availableTimeZones = value;
                // TimeZone is reported before AvailableTimeZones, each with the values read before
                // and after the assignment.
                OnPropertyChanged("TimeZone", timeZoneBefore, TimeZone);
                OnPropertyChanged("AvailableTimeZones", availableTimeZonesBefore, AvailableTimeZones);
            }
        }

        public CustomTimeZone TimeZone
        {
            get {
                // With no GalriNorViewModelBase in the DataContext, offset and locale are null, no
                // entry's int Offset equals a null offset, and the getter returns null.
                var offset = GalriNorViewModel?.Settings.dateTimeParam.timeZone;
                var locale = GalriNorViewModel?.Settings.dateTimeParam.locale;

                // Exact offset-and-locale match first; otherwise the first entry in table order
                // with the same offset. Example: offset -1000 with a locale not in the table
                // resolves to the America/Adak entry, since it is the first -1000 entry added.
                return AvailableTimeZones.FirstOrDefault(tz => tz.Offset == offset && tz.Locale == locale)
                       ?? AvailableTimeZones.FirstOrDefault(tz => tz.Offset == offset);
            }
            set
            {
                // CustomTimeZone does not override Equals, so this is a reference check against
                // the entry the getter resolves; choosing the already-selected instance does
                // nothing.
                if (Equals(TimeZone, value)) return;

                var before = (Object) TimeZone;
                // Without a view model nothing is stored, so the change notification that follows
                // reports the same null before and after.
                if (GalriNorViewModel != null)
                {
                    GalriNorViewModel.Settings.dateTimeParam.timeZone = value.Offset;
                    GalriNorViewModel.Settings.dateTimeParam.locale = value.Locale;
                }
                // The after value is re-read through the getter rather than taken from value, so
                // it reflects what the settings now resolve to.
                OnPropertyChanged("TimeZone", before, TimeZone);
            }
        }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Null whenever the DataContext is absent or of another type, which every member here
        /// checks for.
        /// </summary>
        private GalriNorViewModelBase GalriNorViewModel => DataContext as GalriNorViewModelBase;

        protected void NotifyPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
        }

        protected void OnPropertyChanged(string propertyName, object before, object after)
        {
            // Notifications are handed to the interceptor together with the property name and both
            // values, rather than raising PropertyChanged directly.
            PropertyChangedNotificationInterceptor.Intercept(this, () => NotifyPropertyChanged(propertyName), propertyName, before, after);
        }

        private async void OnSetToSystemTime(object sender, RoutedEventArgs e)
        {
            // This requires the concrete GalriNorViewModel, while the rest of the panel accepts any
            // GalriNorViewModelBase. With any other DataContext the button does nothing.
            if (DataContext is not GalriNorViewModel apexUnitViewModel) return;

            // The local zone and its IANA name are read before the await.
            TimeZoneInfo localZone = TimeZoneInfo.Local;
            // TimeZoneConverter maps the Windows zone Id to an IANA name, matching the Locale
            // strings used in the table.
            var locale = TZConvert.WindowsToIana(localZone.Id);

            await apexUnitViewModel.SetUnitToSystemTime();

            apexUnitViewModel.Settings.dateTimeParam.locale = locale;
            // Uses the base offset, so daylight saving is not included. Example: a base offset of
            // -3:30 gives Hours -3 and Minutes -30, so -300 + -30 = -330, the St_Johns entry. If
            // the IANA name is not in the table, the getter falls back to the first entry with
            // that offset, or null if the offset is absent.
            apexUnitViewModel.Settings.dateTimeParam.timeZone = localZone.BaseUtcOffset.Hours * 100 + localZone.BaseUtcOffset.Minutes;
            
            // Raised directly instead of through OnPropertyChanged, so the interceptor gets no
            // before and after values for this change.
            PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs("TimeZone"));
        }

        private void TimePanel_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Raised first so the selected zone is re-resolved from the new DataContext even when
            // it is not a GalriNorViewModelBase and the getter yields null.
            PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs("TimeZone"));

            // NTP controls stay hidden unless a view model is present and reports configuration
            // version "2.03" as supported; a null answer counts as unsupported through
            // GetValueOrDefault.
            var visibility = Visibility.Collapsed;
            if (GalriNorViewModel != null)
            {
                if (GalriNorViewModel.IsConfigurationVersionSupported("2.03").GetValueOrDefault())
                {
                    visibility = Visibility.Visible;
                }

                // The date-format options are set only when a view model is present; otherwise the
                // ComboBox keeps whatever ItemsSource it already had.
                ComboBoxDateFormat.ItemsSource = new[]
                {
                    new Helpers.ComboBoxItemDisplayHelper
                    {
                        // TryFindResource returns null for a missing key, which leaves an empty
                        // label. The Value strings are .NET date format patterns.
                        Display = (string) TryFindResource("Label_Date_Format_Month_Day_Year"),
                        Value = "MM/dd/yyyy",
                    },
                    new Helpers.ComboBoxItemDisplayHelper
                    {
                        Display = (string) TryFindResource("Label_Date_Format_Day_Month_Year"),
                        Value = "dd/MM/yyyy",
                    },
                    new Helpers.ComboBoxItemDisplayHelper
                    {
                        Display = (string) TryFindResource("Label_Date_Format_Year_Month_Day"),
                        Value = "yyyy-MM-dd",
                    },
                };
            }

            // All six NTP controls share one visibility so labels and inputs appear or hide
            // together.
            LabelNtpEnable.Visibility = visibility;
            LabelNtpServer.Visibility = visibility;
            CheckBoxNtpEnable.Visibility = visibility;
            TextBoxNtpServer.Visibility = visibility;
            LabelNtpPollInterval.Visibility = visibility;
            InputNtpPollInterval.Visibility = visibility;
        }

        /// <summary>
        /// Call this in the constructor to populate your dropdown
        /// </summary>
        private void LoadTimeZones()
        {
            // Assigned through the property setter, so the interceptor sees the list swap and a
            // TimeZone change; the Add calls that follow raise collection-changed events instead.
            AvailableTimeZones = new ObservableCollection<CustomTimeZone>();
            // Arguments are encoded offset, label prefix and IANA locale; table order matters
            // because the offset-only fallback in the TimeZone getter takes the first entry with a
            // matching offset.
            AvailableTimeZones.Add(new CustomTimeZone(-1100, "UTC-11:00 (NST)", "Pacific/Pago_Pago"));
            
            AvailableTimeZones.Add(new CustomTimeZone(-1000, "UTC-10:00 (HAST)", "America/Adak"));
            // Same offset as America/Adak; only an exact locale match selects this entry, because
            // the offset fallback stops at America/Adak.
            AvailableTimeZones.Add(new CustomTimeZone(-1000, "UTC-10:00 (HAST)", "Pacific/Honolulu"));
            AvailableTimeZones.Add(new CustomTimeZone(-1000, "UTC-10:00 (HAST)", "Pacific/Rarotonga"));
            AvailableTimeZones.Add(new CustomTimeZone(-1000, "UTC-10:00 (HAST)", "Pacific/Tahiti"));
            
            // Half-hour offsets keep the minutes in the last two digits: -09:30 is -930, not -950.
            AvailableTimeZones.Add(new CustomTimeZone(-930, "UTC-09:30 (MART)", "Pacific/Marquesas"));
            
            AvailableTimeZones.Add(new CustomTimeZone(-900, "UTC-09:00 (AKST)", "America/Anchorage"));
            AvailableTimeZones.Add(new CustomTimeZone(-900, "UTC-09:00 (AKST)", "Pacific/Gambier"));
            
            // For offset -800 with an unlisted locale, the fallback selects America/Los_Angeles as
            // the first -800 entry.
            AvailableTimeZones.Add(new CustomTimeZone(-800, "UTC-08:00 (PST)", "America/Los_Angeles"));
            AvailableTimeZones.Add(new CustomTimeZone(-800, "UTC-08:00 (PST)", "America/Vancouver"));
            AvailableTimeZones.Add(new CustomTimeZone(-800, "UTC-08:00 (PST)", "America/Tijuana"));
            
            AvailableTimeZones.Add(new CustomTimeZone(-700, "UTC-07:00 (MST)", "America/Denver"));
            AvailableTimeZones.Add(new CustomTimeZone(-700, "UTC-07:00 (MST)", "America/Boise"));
            AvailableTimeZones.Add(new CustomTimeZone(-700, "UTC-07:00 (MST)", "America/Mazatlan"));
            AvailableTimeZones.Add(new CustomTimeZone(-700, "UTC-07:00 (MST)", "America/Phoenix"));
            AvailableTimeZones.Add(new CustomTimeZone(-700, "UTC-07:00 (MST)", "America/Creston"));
            AvailableTimeZones.Add(new CustomTimeZone(-700, "UTC-07:00 (MST)", "America/Dawson_Creek"));
            AvailableTimeZones.Add(new CustomTimeZone(-700, "UTC-07:00 (MST)", "America/Hermosillo"));
            // The -600 group starts here, so the offset fallback for -600 resolves to
            // America/Chicago.
            AvailableTimeZones.Add(new CustomTimeZone(-600, "UTC-06:00 (CST)", "America/Chicago"));
            AvailableTimeZones.Add(new CustomTimeZone(-600, "UTC-06:00 (CST)", "America/Winnipeg"));
            AvailableTimeZones.Add(new CustomTimeZone(-600, "UTC-06:00 (CST)", "America/Mexico_City"));
            AvailableTimeZones.Add(new CustomTimeZone(-600, "UTC-06:00 (CST)", "America/Belize"));
            AvailableTimeZones.Add(new CustomTimeZone(-600, "UTC-06:00 (CST)", "America/Costa_Rica"));
            AvailableTimeZones.Add(new CustomTimeZone(-600, "UTC-06:00 (CST)", "America/El_Salvador"));
            
            AvailableTimeZones.Add(new CustomTimeZone(-500, "UTC-05:00 (EST)", "America/New_York"));
            AvailableTimeZones.Add(new CustomTimeZone(-500, "UTC-05:00 (EST)", "America/Indiana/Indianapolis"));
            AvailableTimeZones.Add(new CustomTimeZone(-500, "UTC-05:00 (EST)", "America/Louisville"));
            AvailableTimeZones.Add(new CustomTimeZone(-500, "UTC-05:00 (EST)", "America/Havana"));
            AvailableTimeZones.Add(new CustomTimeZone(-500, "UTC-05:00 (EST)", "America/Lima"));
            AvailableTimeZones.Add(new CustomTimeZone(-500, "UTC-05:00 (EST)", "America/Bogota"));
            AvailableTimeZones.Add(new CustomTimeZone(-500, "UTC-05:00 (EST)", "America/Panama"));
            
            AvailableTimeZones.Add(new CustomTimeZone(-400, "UTC-04:00 (AST)", "America/Moncton"));
            AvailableTimeZones.Add(new CustomTimeZone(-400, "UTC-04:00 (AST)", "Atlantic/Bermuda"));
            AvailableTimeZones.Add(new CustomTimeZone(-400, "UTC-04:00 (AST)", "America/Puerto_Rico"));
            AvailableTimeZones.Add(new CustomTimeZone(-400, "UTC-04:00 (AST)", "America/Barbados"));
            AvailableTimeZones.Add(new CustomTimeZone(-400, "UTC-04:00 (AST)", "America/Manaus"));
            AvailableTimeZones.Add(new CustomTimeZone(-400, "UTC-04:00 (AST)", "America/Caracas"));
            
            // -330 is the value OnSetToSystemTime produces for a base offset of -3:30, because
            // Hours and Minutes carry the same sign.
            AvailableTimeZones.Add(new CustomTimeZone(-330, "UTC-03:30 (NST)", "America/St_Johns"));
            
            AvailableTimeZones.Add(new CustomTimeZone(-300, "UTC-03:00 (AT)", "America/Godthab"));
            AvailableTimeZones.Add(new CustomTimeZone(-300, "UTC-03:00 (AT)", "America/Miquelon"));
            AvailableTimeZones.Add(new CustomTimeZone(-300, "UTC-03:00 (AT)", "America/Sao_Paulo"));
            AvailableTimeZones.Add(new CustomTimeZone(-300, "UTC-03:00 (AT)", "America/Argentina/Buenos_Aires"));
            AvailableTimeZones.Add(new CustomTimeZone(-300, "UTC-03:00 (AT)", "America/Montevideo"));
            
            AvailableTimeZones.Add(new CustomTimeZone(-200, "UTC-02:00 (WGST)", "America/Noronha"));
            AvailableTimeZones.Add(new CustomTimeZone(-200, "UTC-02:00 (WGST)", "Atlantic/South_Georgia"));
            
            AvailableTimeZones.Add(new CustomTimeZone(-100, "UTC-01:00 (EGT)", "America/Scoresbysund"));
            AvailableTimeZones.Add(new CustomTimeZone(-100, "UTC-01:00 (EGT)", "Atlantic/Azores"));
            AvailableTimeZones.Add(new CustomTimeZone(-100, "UTC-01:00 (EGT)", "Atlantic/Cape_Verde"));
            
            // Offset 0 is a real entry; a stored offset of 0 with an unknown locale falls back to
            // Europe/London.
            AvailableTimeZones.Add(new CustomTimeZone(0, "UTC+00:00 (GMT)", "Europe/London"));
            AvailableTimeZones.Add(new CustomTimeZone(0, "UTC+00:00 (GMT)", "Europe/Dublin"));
            AvailableTimeZones.Add(new CustomTimeZone(0, "UTC+00:00 (GMT)", "Europe/Lisbon"));
            AvailableTimeZones.Add(new CustomTimeZone(0, "UTC+00:00 (GMT)", "Atlantic/Canary"));
            AvailableTimeZones.Add(new CustomTimeZone(0, "UTC+00:00 (GMT)", "America/Danmarkshavn"));
            AvailableTimeZones.Add(new CustomTimeZone(0, "UTC+00:00 (GMT)", "Atlantic/Reykjavik"));
            
            AvailableTimeZones.Add(new CustomTimeZone(100, "UTC+01:00 (CET)", "Europe/Copenhagen"));
            AvailableTimeZones.Add(new CustomTimeZone(100, "UTC+01:00 (CET)", "Europe/Amsterdam"));
            AvailableTimeZones.Add(new CustomTimeZone(100, "UTC+01:00 (CET)", "Europe/Paris"));
            AvailableTimeZones.Add(new CustomTimeZone(100, "UTC+01:00 (CET)", "Europe/Berlin"));
            AvailableTimeZones.Add(new CustomTimeZone(100, "UTC+01:00 (CET)", "Europe/Rome"));
            AvailableTimeZones.Add(new CustomTimeZone(100, "UTC+01:00 (CET)", "Africa/Algiers"));
            AvailableTimeZones.Add(new CustomTimeZone(100, "UTC+01:00 (CET)", "Africa/Tunis"));
            AvailableTimeZones.Add(new CustomTimeZone(100, "UTC+01:00 (CET)", "Africa/Lagos"));
            
            AvailableTimeZones.Add(new CustomTimeZone(200, "UTC+02:00 (EET)", "Europe/Bucharest"));
            AvailableTimeZones.Add(new CustomTimeZone(200, "UTC+02:00 (EET)", "Asia/Jerusalem"));
            AvailableTimeZones.Add(new CustomTimeZone(200, "UTC+02:00 (EET)", "Europe/Kiev"));
            AvailableTimeZones.Add(new CustomTimeZone(200, "UTC+02:00 (EET)", "Asia/Gaza"));
            AvailableTimeZones.Add(new CustomTimeZone(200, "UTC+02:00 (EET)", "Europe/Kaliningrad"));
            AvailableTimeZones.Add(new CustomTimeZone(200, "UTC+02:00 (EET)", "Africa/Cairo"));
            
            AvailableTimeZones.Add(new CustomTimeZone(300, "UTC+03:00 (FET)", "Europe/Moscow"));
            AvailableTimeZones.Add(new CustomTimeZone(300, "UTC+03:00 (FET)", "Europe/Istanbul"));
            AvailableTimeZones.Add(new CustomTimeZone(300, "UTC+03:00 (FET)", "Asia/Riyadh"));

            // Positive half-hour offset: +03:30 encodes as 330.
            AvailableTimeZones.Add(new CustomTimeZone(330, "UTC+03:30 (IRST)", "Asia/Tehran"));

            AvailableTimeZones.Add(new CustomTimeZone(400, "UTC+04:00 (GST)", "Europe/Astrakhan"));
            AvailableTimeZones.Add(new CustomTimeZone(400, "UTC+04:00 (GST)", "Europe/Saratov"));
            AvailableTimeZones.Add(new CustomTimeZone(400, "UTC+04:00 (GST)", "Asia/Tbilisi"));

            AvailableTimeZones.Add(new CustomTimeZone(430, "UTC+04:30 (AFT)", "Asia/Kabul"));
            
            AvailableTimeZones.Add(new CustomTimeZone(500, "UTC+05:00 (PKT)", "Asia/Yekaterinburg"));
            AvailableTimeZones.Add(new CustomTimeZone(500, "UTC+05:00 (PKT)", "Indian/Kerguelen"));
            AvailableTimeZones.Add(new CustomTimeZone(500, "UTC+05:00 (PKT)", "Asia/Aqtobe"));
            
            AvailableTimeZones.Add(new CustomTimeZone(530, "UTC+05:30 (IST)", "Asia/Kolkata"));
            // Quarter-hour offsets follow the same scheme: +05:45 is 5 * 100 + 45 = 545.
            AvailableTimeZones.Add(new CustomTimeZone(545, "UTC+05:45 (NPT)", "Asia/Kathmandu"));
            
            AvailableTimeZones.Add(new CustomTimeZone(600, "UTC+06:00 (BTT)", "Asia/Omsk"));
            AvailableTimeZones.Add(new CustomTimeZone(600, "UTC+06:00 (BTT)", "Asia/Dhaka"));
            AvailableTimeZones.Add(new CustomTimeZone(630, "UTC+06:30 (MMT)", "Asia/Yangon"));
            
            AvailableTimeZones.Add(new CustomTimeZone(700, "UTC+07:00 (ICT)", "Asia/Jakarta"));
            AvailableTimeZones.Add(new CustomTimeZone(700, "UTC+07:00 (ICT)", "Asia/Bangkok"));
            AvailableTimeZones.Add(new CustomTimeZone(700, "UTC+07:00 (ICT)", "Asia/Ho_Chi_Minh"));
            
            // For offset 800 the fallback picks Asia/Shanghai, the first entry added with that
            // offset.
            AvailableTimeZones.Add(new CustomTimeZone(800, "UTC+08:00 (CST)", "Asia/Shanghai"));
            AvailableTimeZones.Add(new CustomTimeZone(800, "UTC+08:00 (CST)", "Asia/Manila"));
            AvailableTimeZones.Add(new CustomTimeZone(800, "UTC+08:00 (CST)", "Asia/Singapore"));
            AvailableTimeZones.Add(new CustomTimeZone(800, "UTC+08:00 (CST)", "Australia/Perth"));
            AvailableTimeZones.Add(new CustomTimeZone(800, "UTC+08:00 (CST)", "Asia/Irkutsk"));
            
            // +08:45 encodes as 845; it is the only entry with that offset, so the fallback and
            // the exact match select the same entry.
            AvailableTimeZones.Add(new CustomTimeZone(845, "UTC+08:45 (ACWST)", "Australia/Eucla"));
            
            AvailableTimeZones.Add(new CustomTimeZone(900, "UTC+09:00 (JST)", "Asia/Tokyo"));
            AvailableTimeZones.Add(new CustomTimeZone(900, "UTC+09:00 (JST)", "Asia/Seoul"));
            
            AvailableTimeZones.Add(new CustomTimeZone(930, "UTC+09:30 (ACT)", "Australia/Adelaide"));
            AvailableTimeZones.Add(new CustomTimeZone(930, "UTC+09:30 (ACT)", "Australia/Broken_Hill"));
            
            AvailableTimeZones.Add(new CustomTimeZone(1000, "UTC+10:00 (AET)", "Pacific/Guam"));
            AvailableTimeZones.Add(new CustomTimeZone(1000, "UTC+10:00 (AET)", "Australia/Brisbane"));
            AvailableTimeZones.Add(new CustomTimeZone(1000, "UTC+10:00 (AET)", "Australia/Melbourne"));
            AvailableTimeZones.Add(new CustomTimeZone(1000, "UTC+10:00 (AET)", "Asia/Vladivostok"));
            
            // +10:30 encodes as 1030 and has no other entry sharing its offset.
            AvailableTimeZones.Add(new CustomTimeZone(1030, "UTC+10:30 (LHST)", "Australia/Lord_Howe"));
            
            AvailableTimeZones.Add(new CustomTimeZone(1100, "UTC+11:00 (NFT)", "Pacific/Norfolk"));
            AvailableTimeZones.Add(new CustomTimeZone(1100, "UTC+11:00 (NFT)", "Pacific/Noumea"));
            AvailableTimeZones.Add(new CustomTimeZone(1100, "UTC+11:00 (NFT)", "Asia/Sakhalin"));
            
            AvailableTimeZones.Add(new CustomTimeZone(1200, "UTC+12:00 (ANAST)", "Pacific/Auckland"));
            AvailableTimeZones.Add(new CustomTimeZone(1200, "UTC+12:00 (ANAST)", "Pacific/Fiji"));
            
            // +12:45 encodes as 1245, between the 1200 and 1300 groups.
            AvailableTimeZones.Add(new CustomTimeZone(1245, "UTC+12:45 (CHAST)", "Pacific/Chatham"));
            
            // Offsets above +12:00 are listed as well; 1300 is the largest value in the table and
            // -1100 the smallest, so a system offset outside that range makes the TimeZone getter
            // return null.
            AvailableTimeZones.Add(new CustomTimeZone(1300, "UTC+13:00 (WST)", "Pacific/Tongatapu"));
            AvailableTimeZones.Add(new CustomTimeZone(1300, "UTC+13:00 (WST)", "Pacific/Apia"));
        }
    }
}
