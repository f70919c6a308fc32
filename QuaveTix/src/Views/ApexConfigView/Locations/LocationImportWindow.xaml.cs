/*
 * Lets the user paste many location names at once and add the new ones to the view model's
 * location list. The constructor takes a case-insensitive snapshot of existing names. Each text
 * edit recomputes NewLocationNamesEnteredByUser and shows its count. OK creates one location per
 * name until the list holds 2500, refreshes the location lists once, then closes with a true
 * dialog result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Telerik.Windows.Controls;
using QuaveTix.ViewModels;
using QuaveTix.Controls;

namespace QuaveTix.Views.ApexConfigView.Locations
{
    /// <summary>
    /// Interaction logic for LocationImportWindow.xaml
    /// </summary>
    public partial class LocationImportWindow : LorledorWindow
    {
        #region Fields

        private GalriNorViewModelBase galriNorViewModelBase;
        /// <summary>
        /// Names present when the window opened, compared ignoring case; the set is not refreshed
        /// while the window stays open.
        /// </summary>
        private HashSet<string> existingLocationNames;

        #endregion


        #region Properties

        /// <summary>
        /// Returns list of trimmed lines in the text box which are not empty or whitespace,
        /// do not have invalid characters, nor is a restricted name, and is not in the current location list. 
        /// </summary>
        private IList<string> NewLocationNamesEnteredByUser
        {
            get
            {
                // Converting CRLF to LF first lets one split on '\n' handle both line-ending
                // styles.
                var lines = TextBoxLocationNames.CurrentText.Replace("\r\n", "\n").Split('\n');
                // Distinct compares trimmed text ignoring case, so ' Lab', 'lab' and 'LAB ' count
                // once; the set lookup then drops any entry that matches an existing name in any
                // casing.
                return lines.Select(lineOfText => lineOfText.Trim()).Distinct(StringComparer.OrdinalIgnoreCase).Where(lineOfText =>
                {
                    if (!string.IsNullOrWhiteSpace(lineOfText))
                    {
                        if (QuaveTix.Controls.InputValidatedTextBox.IsValidText(QuaveTix.Controls.InputValidationType.LocationName,
                            lineOfText) && !QuaveTix.Controls.InputValidatedTextBox.ContainsRestrictedName(QuaveTix.Controls.InputValidationType.LocationName, lineOfText))
                        {
                            return !this.existingLocationNames.Contains(lineOfText);
                        }
                    }

                    return false;
                }).ToList();
            }
        }

        #endregion

        #region Construction

        /// <summary>
        /// Constructor
        /// </summary>
        public LocationImportWindow(GalriNorViewModelBase galriNorViewModelBase)
        {
            InitializeComponent();

            this.galriNorViewModelBase = galriNorViewModelBase;

            // Collect existing location names
            this.existingLocationNames = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            // Existing names that differ only in case end up as one entry because of the comparer.
            foreach (var item in this.galriNorViewModelBase.Locations.Items)
            {
                if (!this.existingLocationNames.Contains(item.Name))
                {
                    this.existingLocationNames.Add(item.Name);
                }
            }
        }

        #endregion

        #region Control Methods

        private void TextBoxLocationNames_OnTextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
            // Runs on every edit, so the whole text is re-split and re-validated on each
            // keystroke.
            this.TextBlockNumberOfNewLocationsEntered.Text = string.Format((string)this.TryFindResource("Message_Import_Location_Names_New_Count"), this.NewLocationNamesEnteredByUser.Count);
        }

        private void OkButton_OnClick(object sender, RoutedEventArgs e)
        {
            foreach (var locationName in NewLocationNamesEnteredByUser)
            {
                // The cap is checked before each creation, so with 2490 existing locations and 20
                // valid names only 10 are created and the rest are dropped without a message.
                if (galriNorViewModelBase.Locations.Count >= 2500)
                    break;

                galriNorViewModelBase.CreateLocation(locationName, false);
            }

            // Called once after the loop, not once per created location.
            this.galriNorViewModelBase.UpdateLocationLists();

            // Setting DialogResult reports success to the caller of ShowDialog.
            this.DialogResult = true;
            this.Close();
        }
        #endregion
    }
}
