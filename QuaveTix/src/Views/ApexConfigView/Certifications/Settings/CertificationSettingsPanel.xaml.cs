/*
 * Hosts the certification settings panels and picks which of two certification-type combo boxes in
 * the general panel is shown, based on the validation version of the bound CertificationViewModel.
 * Both boxes are filled once in the constructor, and each data-context change only switches their
 * visibility, so exactly one of them is visible after a CertificationViewModel is bound.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using QuaveTix.Controls;
using QuaveTix.ViewModels;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.DragDrop;
using Telerik.Windows.Controls.TimeSpanPicker;

namespace QuaveTix.Views.ApexConfigView.Certifications.Settings
{
    /// <summary>
    /// Interaction logic for CertificationSettingsPanel.xaml
    /// </summary>
    public partial class CertificationSettingsPanel : UserControl
    {
        public CertificationSettingsPanel()
        {
            InitializeComponent();
            DataContextChanged += OnDataContextChanged; 
            
            CertificationSettingsGeneralPanel.CertificationTypeGalriNor23ComboBox.ItemsSource = new RadComboBoxItem[]
            {
                new RadComboBoxItem {Content = "ISO 14644-1: 2015"},
                new RadComboBoxItem {Content = "EU GMP"},
                new RadComboBoxItem {Content = "ISO 14644-1: 1999"},
                new RadComboBoxItem {Content = "FED 209E"}
            };
            // The newer list differs by splitting the single EU GMP entry into two dated entries;
            // neither list is changed again in this class.
            CertificationSettingsGeneralPanel.CertificationTypeGalriNor24ComboBox.ItemsSource = new RadComboBoxItem[]
            {
                new RadComboBoxItem {Content = "ISO 14644-1: 2015"},
                new RadComboBoxItem {Content = "EU GMP: 2022"},
                new RadComboBoxItem {Content = "EU GMP: 2008"},
                new RadComboBoxItem {Content = "ISO 14644-1: 1999"},
                new RadComboBoxItem {Content = "FED 209E"}
            };
        }

        private CertificationViewModel ViewModel => DataContext as CertificationViewModel;

        private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs dependencyPropertyChangedEventArgs)
        {
            // A null DataContext, or one of another type, leaves the visibility as it was.
            if (ViewModel == null)
                return;

            // Ordinal string comparison: for example "2.4" or "2.5" compares at or above "2.4" and
            // selects the newer list, while "2.3" or a null Version takes the else branch.
            if (ViewModel.Validation?.Version != null && string.CompareOrdinal(ViewModel.Validation.Version, "2.4") >= 0)
            {
                CertificationSettingsGeneralPanel.CertificationTypeGalriNor24ComboBox.Visibility = Visibility.Visible;
                CertificationSettingsGeneralPanel.CertificationTypeGalriNor23ComboBox.Visibility = Visibility.Collapsed;
            }
            else
            {
                CertificationSettingsGeneralPanel.CertificationTypeGalriNor24ComboBox.Visibility = Visibility.Collapsed;
                CertificationSettingsGeneralPanel.CertificationTypeGalriNor23ComboBox.Visibility = Visibility.Visible;
            }
        }

    }
}
