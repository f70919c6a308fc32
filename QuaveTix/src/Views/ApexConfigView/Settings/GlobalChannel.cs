/*
 * Exposes one entry of the view model's global channel flags as a bindable on/off property with a
 * display label. Reading gives false if any settings object on the path is null. Writing is
 * dropped when settings are missing, when the user may not manage options, or when it would turn
 * off the last enabled channel among the first six.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using QuaveTix.Controls;
using QuaveTix.Helpers;
using QuaveTix.ViewModels;
using Telerik.Windows.Controls;

namespace QuaveTix.Views.ApexConfigView.Settings
{
    internal class GlobalChannel
    {
        private GalriNorViewModelBase GalriNorViewModel { get; }
        
        private int ChannelIndex { get; }
        public bool IsEnabled
        {
            get
            {
                // The null-conditional chain yields a nullable bool, so comparing with true turns
                // a missing settings path into false.
                return GalriNorViewModel?.Settings?.channelParam?.globalChannels[ChannelIndex] == true;
            }
            set
            {
                // Check we have valid objects
                if (GalriNorViewModel?.Settings?.channelParam?.globalChannels?[ChannelIndex] is null)
                {
                    return;
                }

                // Unauthorized users see an overlay with a message looked up from application
                // resources, and the stored flag stays unchanged.
                if (!OptionsPanel.CanManageUserOptions(GalriNorViewModel))
                {
                    ConfirmationDialog conf = new ConfirmationDialog()
                    {
                        MessageText = (string)Application.Current.TryFindResource("UserNotAuthorizedToChangeConfigGlobalChannels")
                    };
                    TelerikRadWindowExt.ShowConfirmationDialogOverlay(conf, null, false);
                    return;
                }

                // If we are disabling the global channel, check that it is not the last one enabled
                if (value == false && ChannelIndex < 6)
                {
                    // Example: if only index 2 of indexes 0 to 5 is on and the user clears it, the
                    // count is 1 and the change is ignored. Indexes 6 and above skip this check.
                    if (GalriNorViewModel.Settings.channelParam.globalChannels.Take(6).Count(globalChannelEnabled => globalChannelEnabled) <= 1)
                    {
                        // bypass the change since we need at least one channel
                        return;
                    }
                }

                // Set the value
                GalriNorViewModel.Settings.channelParam.globalChannels[ChannelIndex] = value;
            }
        }
        public string DisplayName { get; }
        
        public GlobalChannel(GalriNorViewModelBase viewModel, string label, int channelIndex)
        {
            GalriNorViewModel = viewModel;
            ChannelIndex = channelIndex;
            DisplayName = label;
        }
    }
}
