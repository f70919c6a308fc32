/*
 * Code-behind for the vacuum analog settings. It filters keystrokes in the alarm text boxes and
 * checks the alarm limits when a box loses focus, reading the current limits from the
 * ManifoldDDTPConfigViewModel's VacuumSettings. An empty box is restored to the stored value. A
 * value that breaks the high/low ordering is reported in a dialog and then reverted. A button asks
 * the view-model to reload the current vacuum reading.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using QuaveTix.Controls;
using QuaveTix.Helpers;
using QuaveTix.ViewModels.ConfigFiles;

namespace QuaveTix.Views.DDTP
{
    /// <summary>
    /// Interaction logic for DDTPAnalogSettings.xaml
    /// </summary>
    public partial class DDTPAnalogSettings : UserControl
    {
        private const Double MaxAlarmHigh = -115000;
        private const Double MinAlarmLow = 0;

        public DDTPAnalogSettings()
        {
            InitializeComponent();
            LoadSettings();
        }

        private void LoadSettings()
        {
        }

        private void OnPreviewNegativeIntegerZeroInput(Object sender, TextCompositionEventArgs e)
        {
            if (!(sender is TextBox textBox))
                return;

            if (e.Text != null)
            {
                // Only the first character is examined: codes 48 to 57 are the digits '0' to '9'
                // and 45 is '-'. A minus is refused when the box already holds one, so typing '-'
                // into "-12" is blocked, but where the minus goes is not checked.
                Int32 unicodeCharacter = Convert.ToInt32(e.Text[0]);
                if ((unicodeCharacter >= 48 && unicodeCharacter <= 57) || unicodeCharacter == 45)
                {
                    if (unicodeCharacter == 45)
                        e.Handled = textBox.Text.Contains("-");
                    else
                        e.Handled = false;
                }
                else
                {
                    e.Handled = true;
                }
            }
        }

        private void OnPreviewKeyDown(Object sender, KeyEventArgs e)
        {
            // Space is suppressed at key level, apart from the text-input filter.
            e.Handled = (e.Key == Key.Space);
        }

        private void OnLostFocus(Object sender, RoutedEventArgs e)
        {
            if (!(sender is TextBox textBox))
                return;

            if (!(this.DataContext is ManifoldDDTPConfigViewModel viewModel))
                return;

            // The box is chosen by x:Name, and boxes with any other name are ignored.
            switch (textBox.Name)
            {
                case "AlarmHighTextBox":
                    if (String.IsNullOrEmpty(textBox.Text))
                    {
                        textBox.Text = viewModel.Settings.VacuumSettings.AlarmHigh.ToString();
                    }
                    else if (Int32.TryParse(textBox.Text, out Int32 newUpperLimit) &&
                             newUpperLimit >= viewModel.Settings.VacuumSettings.AlarmLow)
                    {
                        // A high limit that parses and is at or above AlarmLow is refused. For
                        // example, with AlarmLow at -10000, entering -5000 is reverted and
                        // entering -20000 passes. Text that does not parse is left as typed.
                        TelerikRadWindowExt.ShowConfirmationDialogOverlay(new ConfirmationDialog()
                        {
                            MessageText = Application.Current.TryFindResource("Label_Invalid_Vacuum_Alarm_High") as String
                        });

                        textBox.Text = viewModel.Settings.VacuumSettings.AlarmHigh.ToString();
                    }

                    break;
                case "AlarmLowTextBox":
                    if (String.IsNullOrEmpty(textBox.Text))
                    {
                        textBox.Text = viewModel.Settings.VacuumSettings.AlarmLow.ToString();
                    }
                    else if (Int32.TryParse(textBox.Text, out Int32 newLowerLimit) &&
                             newLowerLimit <= viewModel.Settings.VacuumSettings.AlarmHigh)
                    {
                        // The mirror rule applies here: a low limit at or below AlarmHigh is
                        // refused and reverted, so the low limit must stay numerically above the
                        // high one.
                        TelerikRadWindowExt.ShowConfirmationDialogOverlay(new ConfirmationDialog()
                        {
                            MessageText = Application.Current.TryFindResource("Label_Invalid_Vacuum_Alarm_Low") as String
                        });

                        textBox.Text = viewModel.Settings.VacuumSettings.AlarmLow.ToString();
                    }

                    break;
            }
        }

        private void OnRefreshVacuunCurrentValue(Object sender, RoutedEventArgs e)
        {
            // The read is delegated to the view-model, and this control only triggers it.
            if (this.DataContext is ManifoldDDTPConfigViewModel viewModel)
                viewModel.ReloadVaccunValue();
        }
    }
}
