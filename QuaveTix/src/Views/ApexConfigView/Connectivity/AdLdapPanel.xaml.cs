/*
 * Shows a warning whenever the AD base DN in the bound settings differs from the application-wide
 * Active Directory domain, and offers a button that copies the computer's domain into that field.
 * The warning is recomputed on load, on each data-context change, on each text edit and after the
 * button writes the domain. On load the computer's domain is looked up once and cached for the
 * button, and the button is hidden when no domain is found.
 */
using BrivaTia.v200.Concretes;
using QuaveTix.Authentication;
using QuaveTix.Settings;
using QuaveTix.ViewModels;
using System;
using System.Windows;
using System.Windows.Controls;

namespace QuaveTix.Views.ApexConfigView.Connectivity
{
    public partial class AdLdapPanel : UserControl
    {
        private GalriNorViewModelBase ViewModel => DataContext as GalriNorViewModelBase;
        /// <summary>
        /// Filled by OnLoaded and null until then; a null result there also collapses the
        /// auto-discover button.
        /// </summary>
        private string computerDomainName { get; set; } = null;

        public AdLdapPanel()
        {
            InitializeComponent();

            Loaded += OnLoaded;
            DataContextChanged += OnDataContextChanged;
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            UpdateADDiscrepancyWarning();

            computerDomainName = ActiveDirectoryHelper.GetComputerDomainName();

            if (computerDomainName != null)
            {
                // The domain is formatted into the localized tooltip text for the button.
                ButtonADDomainAutoDiscover.ToolTip = string.Format((string)TryFindResource("Label_AD_Domain_Use_My_Domain"), computerDomainName);
            }
            else
            {
                ButtonADDomainAutoDiscover.Visibility = Visibility.Collapsed;
                // With the button collapsed, the text box gets a margin of 10 on every side.
                TextBoxActiveDirectoryDomain.Margin = new Thickness(10);
            }
        }

        private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            UpdateADDiscrepancyWarning();

            // The secure-LDAP label and checkbox are hidden for InstrumentSettings and shown
            // otherwise, including when there is no view model.
            Visibility visibility = ViewModel?.Settings is InstrumentSettings ? Visibility.Collapsed : Visibility.Visible;
            LabelLDAPSecure.Visibility = visibility;
            CheckBoxLDAPSecure.Visibility = visibility;
        }

        private void ADDomain_OnValueChanged(object sender, TextChangedEventArgs e)
        {
            UpdateADDiscrepancyWarning();
        }

        private void ADDomainAutoDiscover_OnClick(object sender, RoutedEventArgs e)
        {
            // Writes straight to the settings model, so the warning is refreshed explicitly
            // afterwards.
            ViewModel.Settings.protocolParam.adConfig.baseDN = computerDomainName;
            UpdateADDiscrepancyWarning();
        }

        private void UpdateADDiscrepancyWarning()
        {
            // Calls made before settings exist return here, leaving the label as it was.
            if (ViewModel?.Settings is null) { return; }

            ADDomainDifferentWarningLabel.Heading = string.Format((string)TryFindResource("Validation_AD_Domain_Different_Than_App_Setting"), SettingsService.Current.ActiveDirectoryDomain);
            // Shown only when both values are non-blank and differ ignoring case: "corp.local"
            // against "CORP.LOCAL" stays collapsed, while "corp.local" against "lab.local" shows
            // it.
            ADDomainDifferentWarningLabel.Visibility =
                string.IsNullOrWhiteSpace(ViewModel.Settings.protocolParam.adConfig.baseDN)
                || string.IsNullOrWhiteSpace(SettingsService.Current.ActiveDirectoryDomain)
                || string.Equals(ViewModel.Settings.protocolParam.adConfig.baseDN, SettingsService.Current.ActiveDirectoryDomain, StringComparison.OrdinalIgnoreCase)
                ? Visibility.Collapsed : Visibility.Visible;
        }
    }
}
