/*
 * Code-behind for the account tab menu. It shows hover flyouts and applies the monitor timer
 * display mode chosen in an account options window. The constructor caches the monitor's hardware
 * as UsbHardware, and whether that field is null decides which path FlyoutSettings_Handler takes.
 * With hardware, the chosen mode is always applied, saved to user settings and reflected in
 * MonitorTimerContainer. Without it, the mode is applied and saved only when it changed.
 */
using BrivaTia.Communication;
using QuaveTix.Authentication;
using QuaveTix.Views.Authentication;
using LORLEDOR.Core.Hardware;
using System;
using System.Windows;
using System.Windows.Controls;

namespace QuaveTix.Views.AccountTab
{
	public partial class AccountMenu : UserControl
	{
		private UsbHardware	UsbHardware;

		public AccountMenu()
		{

			InitializeComponent();

			try
			{
				// If the hardware is not a UsbHardware the cast throws, the error is shown and the
				// field stays null. A null hardware casts to null without throwing. Both cases
				// later take the simulation path.
				UsbHardware = (UsbHardware)App.CurrentApexMonitor.Hardware;
			}
			catch (Exception e)
			{
				System.Windows.MessageBox.Show(e.Message, "Account Menu", MessageBoxButton.OK, MessageBoxImage.Error);
			}
		}

		private void AuthenticationBorder_IsMouseDirectlyOverChanged(object sender, DependencyPropertyChangedEventArgs e)
		{
			// IsMouseDirectlyOver is true only while the border itself, not a child element, is
			// under the pointer, so the flyout shows only then.
			AuthenticationFlyout.Visibility = AuthenticationBorder.IsMouseDirectlyOver ? Visibility.Visible : Visibility.Collapsed;
		}

		private void USBConnectionBorder_IsMouseDirectlyOverChanged(object sender, DependencyPropertyChangedEventArgs e)
		{
			USBConnectionFlyout.Visibility = USBConnectionBorder.IsMouseDirectlyOver ? Visibility.Visible : Visibility.Collapsed;
		}

		private void OnSaveAccountOptions(object sender, EventArgs e)
		{
			AccountOptionsFlyout.Visibility = Visibility.Collapsed;
		}

		private void FlyoutSettings_Handler(object sender, EventArgs e)
		{
			try
			{
				// Events from any other sender are ignored.
				if (sender is AccountOptionsWindow)
				{
					AccountOptionsWindow f = (AccountOptionsWindow)sender;

					if (UsbHardware != null)
					{
						AuthenticationService.Current.Current.MonitorTimerDisplayMode = f.AccountOptionsVM.MonitorTimerDisplayMode;

						// save to settings
						QuaveTix.User.Settings.Current.MonitorTimerDisplayModeText = f.AccountOptionsVM.MonitorTimerDisplayModeText;

						// need to refresh the lists
						switch (f.AccountOptionsVM.MonitorTimerDisplayMode)
						{
							case BrivaTia.Communication.MonitorTimerDisplayMode.None:
								MonitorTimerContainer.Visibility = Visibility.Collapsed;
								break;
							case BrivaTia.Communication.MonitorTimerDisplayMode.MonitorTimer:
								MonitorTimerContainer.Visibility = Visibility.Visible;
								break;
							// Any mode other than MonitorTimer hides the container.
							default:
								MonitorTimerContainer.Visibility = Visibility.Collapsed;
								break;
						}
					}
					else
					{
						// Display default of monitor timer
						if (AuthenticationService.Current.Current.MonitorTimerDisplayMode == MonitorTimerDisplayMode.MonitorTimer)
						{
							MonitorTimerContainer.Visibility = Visibility.Visible;
						}

						// Fake `real time` mode  for simulation
						if (AuthenticationService.Current.Current.MonitorTimerDisplayMode != f.AccountOptionsVM.MonitorTimerDisplayMode)
						{
							AuthenticationService.Current.Current.MonitorTimerDisplayMode = f.AccountOptionsVM.MonitorTimerDisplayMode;

							// save to settings
							QuaveTix.User.Settings.Current.MonitorTimerDisplayModeText = f.AccountOptionsVM.MonitorTimerDisplayModeText;

							switch (f.AccountOptionsVM.MonitorTimerDisplayMode)
							{
								case BrivaTia.Communication.MonitorTimerDisplayMode.MonitorTimer:
									MonitorTimerContainer.Visibility = Visibility.Visible;
									break;
								default:
									MonitorTimerContainer.Visibility = Visibility.Collapsed;
									break;
							}
						}
					}
				}
			}
			catch (Exception ex)
			{
				// Failures are only written to debug output, and the UI keeps whatever state it
				// had reached.
				System.Diagnostics.Debug.WriteLine(ex.Message);
			}
		}
	}
}
