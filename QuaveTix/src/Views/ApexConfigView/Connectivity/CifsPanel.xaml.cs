/*
 * Exposes four ordered folder-naming tiers that read and write the bound settings' CIFS
 * configuration, and rebuilds the choices of the four folder combo boxes after every change.
 * Clearing a tier clears every tier below it, so the chosen tiers stay contiguous from the first.
 * UpdateOptions shows the fourth tier and the instrument-name option, and raises the path length
 * limit from 64 to 128, only when configuration version 2.03 is supported. Each box is offered its
 * own current value plus only the options no tier has chosen, so a value can't be picked twice.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using BrivaTia.v200;
using QuaveTix.ViewModels;

namespace QuaveTix.Views.ApexConfigView.Connectivity
{
    public partial class CifsPanel : UserControl
    {
        public string Tier1
        {
            get => ViewModel?.Settings?.protocolParam?.cifsConfig?.tier1;
            set
            {
                // An unchanged value returns early, so the option lists aren't rebuilt for writes
                // that change nothing.
                if (Tier1 == value)
                {
                    return;
                }

                // Without a bound CIFS configuration the value is dropped and the lists stay as
                // they are.
                if (ViewModel?.Settings?.protocolParam?.cifsConfig == null)
                {
                    return;
                }

                ViewModel.Settings.protocolParam.cifsConfig.tier1 = value;
                // For example, clearing Tier1 while the tiers hold "Serial #", "Model" and
                // "Date/Time" resets all four to null.
                if (value == null)
                {
                    ViewModel.Settings.protocolParam.cifsConfig.tier2 = null;
                    ViewModel.Settings.protocolParam.cifsConfig.tier3 = null;
                    ViewModel.Settings.protocolParam.cifsConfig.tier4 = null;
                }

                UpdateOptions();
            }
        }

        public string Tier2
        {
            get => ViewModel?.Settings?.protocolParam?.cifsConfig?.tier2;
            set
            {
                if (Tier2 == value)
                {
                    return;
                }

                if (ViewModel?.Settings?.protocolParam?.cifsConfig == null)
                {
                    return;
                }

                ViewModel.Settings.protocolParam.cifsConfig.tier2 = value;
                // Clearing the second tier also clears the third and fourth.
                if (value == null)
                {
                    ViewModel.Settings.protocolParam.cifsConfig.tier3 = null;
                    ViewModel.Settings.protocolParam.cifsConfig.tier4 = null;
                }

                UpdateOptions();
            }
        }

        public string Tier3 
        {
            get => ViewModel?.Settings?.protocolParam?.cifsConfig?.tier3;
            set
            {
                if (Tier3 == value)
                {
                    return;
                }

                if (ViewModel?.Settings?.protocolParam?.cifsConfig == null)
                {
                    return;
                }

                ViewModel.Settings.protocolParam.cifsConfig.tier3 = value;
                // Clearing the third tier also clears the fourth; Tier4 has nothing below it.
                if (value == null)
                {
                    ViewModel.Settings.protocolParam.cifsConfig.tier4 = null;
                }

                UpdateOptions();
            }
        }

        public string Tier4
        {
            get => ViewModel?.Settings?.protocolParam?.cifsConfig?.tier4;
            set
            {
                if (Tier4 == value)
                {
                    return;
                }

                if (ViewModel?.Settings?.protocolParam?.cifsConfig == null)
                {
                    return;
                }

                ViewModel.Settings.protocolParam.cifsConfig.tier4 = value;
                UpdateOptions();
            }
        }

        private GalriNorViewModelBase ViewModel => DataContext as GalriNorViewModelBase;

        public CifsPanel()
        {
            InitializeComponent();
            DataContextChanged += OnDataContextChanged;
        }

        /// <summary>
        /// A new data context can change both the supported version and the tier values, so every
        /// list is rebuilt.
        /// </summary>
        private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            UpdateOptions();
        }

        private void UpdateOptions()
        {
            // Stays collapsed when there is no view model, which hides the fourth tier and leaves
            // the path's MaxLength unchanged.
            Visibility currentVisibility = Visibility.Collapsed;
            if (ViewModel != null)
            {
                if (ViewModel.IsConfigurationVersionSupported("2.03") == true)
                {
                    currentVisibility = Visibility.Visible;
                    TextBoxCifsPath.MaxLength = 128;
                }
                else
                {
                    TextBoxCifsPath.MaxLength = 64;
                }
            }

            Folder04Label.Visibility = currentVisibility;
            Folder04ComboBox.Visibility = currentVisibility;

            var tierSelectionsRadComboBoxes = new[]
            {
                Folder01ComboBox,
                Folder02ComboBox,
                Folder03ComboBox,
                Folder04ComboBox
            };

            // Snapshot of all four tiers, used to drop options already taken by any tier.
            var selectedValues = new[]
            {
                Tier1,
                Tier2,
                Tier3,
                Tier4
            };

            foreach (var tierSelectionsRadComboBox in tierSelectionsRadComboBoxes)
            {
                // The tier belonging to this box, so its own selection survives the filter below.
                var currentComboBoxValue = tierSelectionsRadComboBox == Folder01ComboBox ? Tier1
                    : tierSelectionsRadComboBox == Folder02ComboBox ? Tier2
                    : tierSelectionsRadComboBox == Folder03ComboBox ? Tier3
                    : tierSelectionsRadComboBox == Folder04ComboBox ? Tier4
                    : null;

                // Because the optional list is typed as object, the merged sequence is
                // object-typed, so the filter reads Value through dynamic. For example, with Tier1
                // "Model", Tier2 "Serial #" and Tier3 empty, Folder03ComboBox keeps the empty
                // entry and "Date/Time", plus "Instrument Name" when 2.03 is supported.
                tierSelectionsRadComboBox.ItemsSource = new[]
                    {
                        new { DisplayValue = string.Empty, Value = (string)null }
                    }.Concat(new[]
                    {
                        new { DisplayValue = (string)TryFindResource("Folder_Option_Serial_Number"), Value = "Serial #" },
                        new { DisplayValue = (string)TryFindResource("Folder_Option_Date_Time"), Value = "Date/Time" },
                        new { DisplayValue = (string)TryFindResource("Folder_Option_Model"), Value = "Model" },
                    }.Concat(currentVisibility == Visibility.Visible
                        ? new[]
                        {
                            new {DisplayValue = (string) TryFindResource("Header_Instrument_Name"), Value = "Instrument Name" }
                        }
                        : Enumerable.Empty<object>())
                    .Where(tier => ((dynamic)tier).Value == currentComboBoxValue || selectedValues.All(selectedValue => selectedValue != ((dynamic)tier).Value))
                );

                // After ItemsSource is replaced, this pushes the tier value from the binding
                // source back into SelectedValue so the box shows it against the new list.
                BindingOperations.GetBindingExpression(tierSelectionsRadComboBox, Selector.SelectedValueProperty).UpdateTarget();
            }
        }
    }
}
