using QuaveTix.Controls;
using QuaveTix.Helpers;
using QuaveTix.ViewModels;
using System;
using System.Linq;
using System.Windows;

namespace QuaveTix.Views.ApexConfigView.Settings.Options
{
    /// <summary>
    /// helper class for bindable managment of global channel config selection
    /// </summary>
    class GlobalChannel
    {
        #region Properties

        private GalriNorViewModelBase GalriNorViewModel { get; }

        private int ChannelIndex { get; }

        /// <summary>
        /// determines if the associate global channel is enabled (will be applied to sample runs)
        /// </summary>
        public bool IsEnabled
        {
            // gets the state of the global channel or false if there is an access issue
            get => GalriNorViewModel?.Settings?.channelParam?.globalChannels[ChannelIndex] ?? false;

            // sets the state of the global channel if it is accessible, skips this op otherwise
            set
            {
                // gets the current state of the global channel option
                var isChecked = GalriNorViewModel?.Settings?.channelParam?.globalChannels?[ChannelIndex];
                // A null here means the view model, settings, channel params or channel array is
                // missing, so the set is skipped with no dialog and no change.
                if (isChecked is not bool)
                {
                    return;
                }

                // checks user authorization to change this option
                if(!UserPanel.CanManageUserOptions(GalriNorViewModel))
                {
                    // Unauthorized users get a notice and the stored value is left as it was.
                    var notAuthorizedDialog = new ConfirmationDialog()
                    {
                        MessageText = (string)Application.Current.TryFindResource("UserNotAuthorizedToChangeConfigGlobalChannels")
                    };
                    // This only shows the notice; the setter returns right after without waiting
                    // for it.
                    TelerikRadWindowExt.ShowConfirmationDialogOverlay(notAuthorizedDialog, null, false);
                    return;
                }

                // checks the new value of the checkbox and ensures that it is allowed
                bool newValue = value;
                // Clearing is refused when at most one of the first six channels is on, so the
                // last enabled one there stays checked; channels past index 5 are not counted, so
                // clearing them is never blocked by this rule.
                if (newValue == false && ChannelIndex < 6)
                {
                    // prevent setting all checkboxes to false
                    // only NH3 (6) has a unique rule where VA-H can also be unchecked
                    if (GalriNorViewModel.Settings.channelParam.globalChannels
                        .Take(6)
                        .Count(globalChannelEnabled => globalChannelEnabled == true) <= 1)
                    {
                        // the last checked item should remain checked
                        return;
                    }
                }

                // if the new value is acceptable, set it
                GalriNorViewModel.Settings.channelParam.globalChannels[ChannelIndex] = newValue;
            }
        }

        /// <summary>
        /// cached human meaningful name of the global channel, bindable from local context
        /// </summary>
        public string DisplayName { get; }

        #endregion // Properties

        #region Constructors

        /// <summary>
        /// The channel index is not range-checked here, so it must be a valid index into the global
        /// channel array when the property is read or set.
        /// </summary>
        public GlobalChannel(GalriNorViewModelBase viewModel, string label, int channelIndex)
        {
            GalriNorViewModel = viewModel;
            ChannelIndex = channelIndex;
            DisplayName = label;
        }

        #endregion // Constructors
    }
}
