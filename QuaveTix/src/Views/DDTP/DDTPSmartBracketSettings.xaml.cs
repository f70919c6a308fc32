/*
 * Shows or hides the panel's smart-bracket controls to match the bracket mode chosen in the bound
 * view model, then tells that view model the mode changed. A selection-changed handler triggers
 * this. The visibility is rebuilt from the current mode on each call, so the order of earlier
 * changes does not matter. Other handlers filter keystrokes into numeric and hex text boxes, block
 * the space key, and left-pad location text to eight characters when a box loses focus.
 */
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using QuaveTix.ViewModels;
using QuaveTix.ViewModels.ConfigFiles;
using Castle.Core.Internal;
using Telerik.Windows.Controls;

namespace QuaveTix.Views.DDTP
{
    /// <summary>
    /// Interaction logic for DDTPSmartBracketSettings.xaml
    /// </summary>
    public partial class DDTPSmartBracketSettings : UserControl
    {
        public DDTPSmartBracketSettings( )
        {
            // The named controls used by the handlers below exist only after this call, so it must
            // stay the first step.
            this.InitializeComponent();
        }

        /// <summary>
        /// Takes no data from the event arguments; the mode is read back from the view model's
        /// settings.
        /// </summary>
        private void OnSmartBracketModeSelectionChanged( object sender, SelectionChangedEventArgs e ) { this.UpdateSmartBracketDisplay(); }

        private void UpdateSmartBracketDisplay()
        {
            // Returns before any visibility change and before the view model is notified when the
            // DataContext is some other type or has no settings yet, so the controls keep their
            // current state.
            if( this.DataContext is not ApexRDDTPConfigViewModel viewModel || viewModel.Settings == null ) return;

            // Holds the current bracket mode. A value that matches none of the three branches
            // below changes no visibility but still reaches the notification at the end.
            var nullableType = viewModel?.Settings.SelectedBracketMode;

            if( nullableType is BracketMode.Disabled ) 
            { 
                // Hidden rather than Collapsed, so the hidden controls keep their layout space and
                // the panel does not reflow when the mode changes.
                this.SmartBracketModeLabel.Visibility = Visibility.Hidden;
                this.SmartBracketMacIdTextBox.Visibility = Visibility.Hidden;
                this.SmartBracketMacLocationTextBox.Visibility = Visibility.Hidden;

                this.SmartBracketProgramNextLabel.Visibility = Visibility.Hidden;
                this.SmartBracketProgramNextCheckBox.Visibility = Visibility.Hidden;

                this.SmartBracketModbusLocationAddressLabel.Visibility = Visibility.Hidden;
                this.SmartBracketReadLocation.Visibility = Visibility.Hidden;
                this.SmartBracketSetLocation.Visibility = Visibility.Hidden;

                this.SmartBracketIpAddressLabel.Visibility =  Visibility.Hidden;
                this.SmartBracketIpAddressReadGrid.Visibility = Visibility.Hidden;
                this.SmartBracketIpAddressSetGrid.Visibility = Visibility.Hidden;

                this.SmartBracketIpAddressLabel.Visibility =  Visibility.Hidden;
                this.SmartBracketIpAddressReadGrid.Visibility = Visibility.Hidden;
                this.SmartBracketIpAddressSetGrid.Visibility = Visibility.Hidden;

                this.SmartBracketSubnetLabel.Visibility =  Visibility.Hidden;
                this.SmartBracketSubnetReadGrid.Visibility = Visibility.Hidden;
                this.SmartBracketSubnetSetGrid.Visibility = Visibility.Hidden;

                this.SmartBracketGatewayLabel.Visibility =  Visibility.Hidden;
                this.SmartBracketGatewayReadAddress.Visibility = Visibility.Hidden;
                this.SmartBracketGatewaySetAddress.Visibility = Visibility.Hidden;
            }


            else if( nullableType is BracketMode.Legacy ) 
            { 
                // In Legacy mode only the mode label and the two MAC text boxes are shown. Every
                // other group is hidden.
                this.SmartBracketModeLabel.Visibility = Visibility.Visible;
                this.SmartBracketMacIdTextBox.Visibility = Visibility.Visible;
                this.SmartBracketMacLocationTextBox.Visibility = Visibility.Visible;

                this.SmartBracketProgramNextLabel.Visibility = Visibility.Hidden;
                this.SmartBracketProgramNextCheckBox.Visibility = Visibility.Hidden;

                this.SmartBracketModbusLocationAddressLabel.Visibility = Visibility.Hidden;
                this.SmartBracketReadLocation.Visibility = Visibility.Hidden;
                this.SmartBracketSetLocation.Visibility = Visibility.Hidden;

                this.SmartBracketIpAddressLabel.Visibility =  Visibility.Hidden;
                this.SmartBracketIpAddressReadGrid.Visibility = Visibility.Hidden;
                this.SmartBracketIpAddressSetGrid.Visibility = Visibility.Hidden;

                this.SmartBracketIpAddressLabel.Visibility =  Visibility.Hidden;
                this.SmartBracketIpAddressReadGrid.Visibility = Visibility.Hidden;
                this.SmartBracketIpAddressSetGrid.Visibility = Visibility.Hidden;

                this.SmartBracketSubnetLabel.Visibility =  Visibility.Hidden;
                this.SmartBracketSubnetReadGrid.Visibility = Visibility.Hidden;
                this.SmartBracketSubnetSetGrid.Visibility = Visibility.Hidden;

                this.SmartBracketGatewayLabel.Visibility =  Visibility.Hidden;
                this.SmartBracketGatewayReadAddress.Visibility = Visibility.Hidden;
                this.SmartBracketGatewaySetAddress.Visibility = Visibility.Hidden;
            }

            else if( nullableType is BracketMode.CommSupport )
            {
                // CommSupport shows every group: program-next, Modbus location, IP address, subnet
                // and gateway.
                this.SmartBracketModeLabel.Visibility = Visibility.Visible;
                this.SmartBracketMacIdTextBox.Visibility = Visibility.Visible;
                this.SmartBracketMacLocationTextBox.Visibility = Visibility.Visible;

                this.SmartBracketProgramNextLabel.Visibility = Visibility.Visible;
                this.SmartBracketProgramNextCheckBox.Visibility = Visibility.Visible;

                this.SmartBracketModbusLocationAddressLabel.Visibility = Visibility.Visible;
                this.SmartBracketReadLocation.Visibility = Visibility.Visible;
                this.SmartBracketSetLocation.Visibility = Visibility.Visible;

                this.SmartBracketIpAddressLabel.Visibility =  Visibility.Visible;
                this.SmartBracketIpAddressReadGrid.Visibility = Visibility.Visible;
                this.SmartBracketIpAddressSetGrid.Visibility = Visibility.Visible;

                this.SmartBracketIpAddressLabel.Visibility =  Visibility.Visible;
                this.SmartBracketIpAddressReadGrid.Visibility = Visibility.Visible;
                this.SmartBracketIpAddressSetGrid.Visibility = Visibility.Visible;

                this.SmartBracketSubnetLabel.Visibility =  Visibility.Visible;
                this.SmartBracketSubnetReadGrid.Visibility = Visibility.Visible;
                this.SmartBracketSubnetSetGrid.Visibility = Visibility.Visible;

                this.SmartBracketGatewayLabel.Visibility =  Visibility.Visible;
                this.SmartBracketGatewayReadAddress.Visibility = Visibility.Visible;
                this.SmartBracketGatewaySetAddress.Visibility = Visibility.Visible;
            }

            // Runs only after the guard passed and the visibility is set, so the view model reacts
            // after the view already reflects the new mode.
            viewModel?.OnSmartBracketModeChanged();
        }


        /// <summary>
        /// Rejects a piece of typed text that contains no digit. Setting Handled stops the text
        /// from reaching the box. One keystroke of "7" passes and "x" is dropped.
        /// </summary>
        private void OnPreviewTextInput( object sender, TextCompositionEventArgs e ) { e.Handled = !new Regex( "[0-9]" ).IsMatch( e.Text ); }

        private void OnPreviewHexInput(object sender, TextCompositionEventArgs e)
        { e.Handled = !new Regex(@"\A\b[0-9a-fA-F]+\b\Z").IsMatch(e.Text); }

        /// <summary>
        /// Space is blocked here because it reaches the box as a key press, which the text-input
        /// filters above do not see.
        /// </summary>
        private void OnPreviewKeyDown(object sender, KeyEventArgs e) { e.Handled = e.Key == Key.Space; }

        private void OnSmartBracketLocationLostFocus( object sender, RoutedEventArgs e )
        {
            // Only TextBox senders are handled. Any other sender is ignored.
            if( sender is not TextBox textBox ) return;
            // Empty text is left empty, so leaving a blank box does not fill it with zeros.
            if( textBox.Text.IsNullOrEmpty() ) return;

            // Left-pads with zeros to eight characters: "1A" becomes "0000001A". Text already
            // eight or more characters long is unchanged.
            textBox.Text = textBox.Text.PadLeft( 8, '0' );
        }
    }
}
