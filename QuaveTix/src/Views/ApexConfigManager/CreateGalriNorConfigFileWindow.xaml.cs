/*
 * A dialog for choosing an instrument configuration type and, for the GalriNor3 and GalriNor50
 * types, a starting file name and version. Every bindable property reports changes through
 * OnPropertyChanged, which passes the old and new values to PropertyChangedNotificationInterceptor
 * before PropertyChanged is raised. When the type selection changes, the handler sets the
 * visibility of the file-type and version pickers, rebuilds both lists through UpdateFileTypes and
 * reloads the icon. UpdateFileTypes also resets the chosen file name and version to the first list
 * entries. OK sets DialogResult to true so the caller can read the chosen values.
 */
using QuaveTix.Controls;
using QuaveTix.Helpers;
using QuaveTix.ValueConverters;
using QuaveTix.ViewModels;
using Database.Model;
using LegacyPortableDriver;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;

namespace QuaveTix.Views.ApexConfigManager
{
    public partial class CreateGalriNorConfigFileWindow : LorledorWindow, INotifyPropertyChanged
    {
        #region Dependency Properties

        /// <summary>
        /// Dependency property with a null default; UpdateFileTypes assigns it through the CLR
        /// wrapper below.
        /// </summary>
        public static readonly DependencyProperty InstrumentConfigFileNameProperty =
            DependencyProperty.Register(
                "InstrumentConfigFileName",
                typeof(string),
                typeof(CreateGalriNorConfigFileWindow),
                new PropertyMetadata(null));

        public string InstrumentConfigFileName
        {
            get => (string)GetValue(InstrumentConfigFileNameProperty);
            // Only assignments through this wrapper raise PropertyChanged; a WPF binding or a
            // direct SetValue call skips it. An ordinal match with the current value returns
            // early, so no notification fires.
            set
            {
                if (string.Equals(InstrumentConfigFileName, value, System.StringComparison.Ordinal)) return;
                var before = InstrumentConfigFileName;
                SetValue(InstrumentConfigFileNameProperty, value);
                this.OnPropertyChanged("InstrumentConfigFileName", before, InstrumentConfigFileName);
            }
        }

        /// <summary>
        /// Plain backing field; it stays null until UpdateFileTypes runs, or when the selected type
        /// has no versions.
        /// </summary>
        private string _InstrumentConfigVersion;

        public string InstrumentConfigVersion
        {
            get
            {
                return _InstrumentConfigVersion;
            }

            set
            {
                if (string.Equals(_InstrumentConfigVersion, value, System.StringComparison.Ordinal)) return;
                var before = _InstrumentConfigVersion;
                _InstrumentConfigVersion = value;
                this.OnPropertyChanged("InstrumentConfigVersion", before, _InstrumentConfigVersion);
            }
        }

        /// <summary>
        /// Starts at the enum's default value; the constructor builds the initial lists and icon
        /// for that value.
        /// </summary>
        private ConfigurationType _ConfigurationType;

        public ConfigurationType ConfigurationType
        {
            get
            {
                return _ConfigurationType;
            }

            set
            {
                if (_ConfigurationType == value) return;
                var before = _ConfigurationType;
                _ConfigurationType = value;
                this.OnPropertyChanged("ConfigurationType", before, _ConfigurationType);
            }
        }

        /// <summary>
        /// Starts collapsed, and the selection handler makes it visible only for GalriNor3 and
        /// GalriNor50.
        /// </summary>
        private Visibility _FileTypeVisibility = Visibility.Collapsed;

        public Visibility FileTypeVisibility
        {
            get
            {
                return _FileTypeVisibility;
            }

            set
            {
                if (_FileTypeVisibility == value) return;
                var before = _FileTypeVisibility;
                _FileTypeVisibility = value;
                this.OnPropertyChanged("FileTypeVisibility", before, _FileTypeVisibility);
            }
        }

        private Visibility _VersionVisibility = Visibility.Collapsed;

        public Visibility VersionVisibility
        {
            get
            {
                return _VersionVisibility;
            }

            set
            {
                if (_VersionVisibility == value) return;
                var before = _VersionVisibility;
                _VersionVisibility = value;
                this.OnPropertyChanged("VersionVisibility", before, _VersionVisibility);
            }
        }

        private BitmapImage _InstrumentIcon;

        public BitmapImage InstrumentIcon
        {
            get
            {
                return _InstrumentIcon;
            }

            set
            {
                if (Equals(_InstrumentIcon, value)) return;
                var before = _InstrumentIcon;
                _InstrumentIcon = value;
                this.OnPropertyChanged("InstrumentIcon", before, _InstrumentIcon);
            }
        }

        /// <summary>
        /// Each read builds a new list of six model entries. Display is the converter's text with
        /// null parameters, or null if the converter returns null. No change notification exists
        /// for this property because its contents never vary.
        /// </summary>
        public List<ComboBoxItemDisplayHelper> InstrumentModels
        {
            get
            {
                return new List<ComboBoxItemDisplayHelper>
                {
                    new ComboBoxItemDisplayHelper { Display = ConfigurationTypeToName.Current.Convert(ConfigurationType.GalriNor3, null, null, null)?.ToString(), Value = ConfigurationType.GalriNor3},
                    new ComboBoxItemDisplayHelper { Display = ConfigurationTypeToName.Current.Convert(ConfigurationType.GalriNor50, null, null, null)?.ToString(), Value = ConfigurationType.GalriNor50},
                    new ComboBoxItemDisplayHelper { Display = ConfigurationTypeToName.Current.Convert(ConfigurationType.GalriNor100, null, null, null)?.ToString(), Value = ConfigurationType.GalriNor100},
                    new ComboBoxItemDisplayHelper { Display = ConfigurationTypeToName.Current.Convert(ConfigurationType.Apex, null, null, null)?.ToString(), Value = ConfigurationType.Apex},
                    new ComboBoxItemDisplayHelper { Display = ConfigurationTypeToName.Current.Convert(ConfigurationType.PortableApex, null, null, null)?.ToString(), Value = ConfigurationType.PortableApex},
                    new ComboBoxItemDisplayHelper { Display = ConfigurationTypeToName.Current.Convert(ConfigurationType.Eos, null, null, null)?.ToString(), Value = ConfigurationType.Eos}
                };
            }
        }

        /// <summary>
        /// UpdateFileTypes clears and refills this collection in place instead of replacing it, so
        /// bound views update through collection-change events and no property notification is
        /// needed.
        /// </summary>
        private ObservableCollection<ComboBoxItemDisplayHelper> _FileTypes = new ObservableCollection<ComboBoxItemDisplayHelper>();

        public ObservableCollection<ComboBoxItemDisplayHelper> FileTypes
        {
            get
            {
                return _FileTypes;
            }

            set
            {
                if (Equals(_FileTypes, value)) return;
                var before = _FileTypes;
                _FileTypes = value;
                this.OnPropertyChanged("FileTypes", before, _FileTypes);
            }
        }

        private ObservableCollection<ComboBoxItemDisplayHelper> _Versions = new ObservableCollection<ComboBoxItemDisplayHelper>();

        public ObservableCollection<ComboBoxItemDisplayHelper> Versions
        {
            get
            {
                return _Versions;
            }

            set
            {
                if (Equals(_Versions, value)) return;
                var before = _Versions;
                _Versions = value;
                this.OnPropertyChanged("Versions", before, _Versions);
            }
        }
        #endregion

        /// <summary>
        /// The field: target puts NonSerialized on the compiler-generated delegate field, because
        /// the attribute cannot be applied to the event itself.
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// InitializeComponent runs first so that resources defined in the window's XAML can be
        /// found by TryFindResource inside UpdateFileTypes.
        /// </summary>
        public CreateGalriNorConfigFileWindow()
        {
            InitializeComponent();
            UpdateFileTypes();

            // The icon is looked up by the enum member's name.
            InstrumentIcon = DeviceHelper.GetDeviceImage(ConfigurationType.ToString());
        }

        protected void RaisePropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// The interceptor receives the raise as a delegate, so PropertyChanged fires only if the
        /// interceptor invokes it.
        /// </summary>
        protected void OnPropertyChanged(string propertyName, object before, object after)
        {
            PropertyChangedNotificationInterceptor.Intercept(this, () => RaisePropertyChanged(propertyName), propertyName, before, after);
        }

        /// <summary>
        /// Reads the ConfigurationType property rather than the event args, so the property must
        /// already hold the new selection when this runs.
        /// </summary>
        private void ConfigurationTypeComboBox_OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            switch (this.ConfigurationType)
            {
                case ConfigurationType.GalriNor3:
                case ConfigurationType.GalriNor50:
                        FileTypeVisibility = Visibility.Visible;
                        VersionVisibility = Visibility.Visible;
                        break;

                default:
                    FileTypeVisibility = Visibility.Collapsed;
                    VersionVisibility = Visibility.Collapsed;
                    break;
            }

            // This rebuild also resets InstrumentConfigFileName and InstrumentConfigVersion, so
            // any file or version picked earlier is discarded on every type change.
            this.UpdateFileTypes();

            InstrumentIcon = DeviceHelper.GetDeviceImage(this.ConfigurationType.ToString());
        }

        /// <summary>
        /// Setting DialogResult only works on a window opened with ShowDialog; otherwise WPF throws
        /// InvalidOperationException.
        /// </summary>
        private void OkButton_OnClick(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
            Close();
        }

        /// <summary>
        /// Clears both lists before refilling them, so switching from GalriNor3 to Apex leaves them
        /// empty and does not keep stale entries.
        /// </summary>
        private void UpdateFileTypes()
        {
            FileTypes.Clear();
            Versions.Clear();

            switch (ConfigurationType)
            {
                case ConfigurationType.GalriNor3:
                    // Each entry's Display comes from a resource key, and the cast gives null if
                    // the key is missing. Value is the actual file name.
                    FileTypes.Add(new ComboBoxItemDisplayHelper
                    {
                        Display = (string)this.TryFindResource("Config_Filename_GalriNor3"),
                        Value = "GalriNor3.lscx"
                    });

                    // The second option for each type is the same base name followed by " with
                    // Examples".
                    FileTypes.Add(new ComboBoxItemDisplayHelper
                    {
                        Display = (string)this.TryFindResource("Config_Filename_GalriNor3_With_Examples"),
                        Value = "GalriNor3 with Examples.lscx"
                    });

                    break;

                case ConfigurationType.GalriNor50:
                    FileTypes.Add(new ComboBoxItemDisplayHelper
                    {
                        Display = (string)this.TryFindResource("Config_Filename_GalriNor50"),
                        Value = "GalriNor50.lscx"
                    });

                    FileTypes.Add(new ComboBoxItemDisplayHelper
                    {
                        Display = (string)this.TryFindResource("Config_Filename_GalriNor50_With_Examples"),
                        Value = "GalriNor50 with Examples.lscx"
                    });
                    break;
            }

            // GalriNor3 and GalriNor50 share one version list. Every other type gets no versions,
            // which matches the collapsed pickers set by the selection handler.
            switch (ConfigurationType)
            {
                case ConfigurationType.GalriNor3:
                case ConfigurationType.GalriNor50:
                    // The order is kept as written, and the first entry, "2.00", becomes the
                    // default version.
                    var versions = new[] { "2.00", "2.01", "2.02", "2.03", "2.4", "2.5", "2.6" };

                    foreach (var version in versions)
                    {
                        Versions.Add(new ComboBoxItemDisplayHelper
                        {
                            Display = version,
                            Value = version
                        });
                    }

                    break;
            }

            // FirstOrDefault returns null on an empty list and ?. stops there, so non-GalriNor
            // types set both values to null. For GalriNor50, the values become "GalriNor50.lscx"
            // and "2.00".
            InstrumentConfigFileName = FileTypes.FirstOrDefault()?.Value.ToString();
            InstrumentConfigVersion = Versions.FirstOrDefault()?.Value.ToString();
        }
    }
}
