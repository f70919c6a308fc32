using QuaveTix.Helpers;
using System.Windows;
using System.Windows.Controls;

namespace QuaveTix.Controls
{
  /// <summary>
  /// Interaction logic for ConfigurationSelection.xaml
  /// </summary>
  public partial class ConfigurationSelection : LorledorTaskOverlay
  {
    public ConfigurationSelection()
    {
      InitializeComponent();
    }

    /// <summary>
    /// Stays None until a button is pressed. Each handler sets it before hiding the overlay, so the
    /// caller can read the choice once the overlay closes.
    /// </summary>
    public ConfigurationResult Result { get; set; }

    public enum ConfigurationResult
    {
        None,
        Modbus,
        DDTP,
        Cancel,
    }

    private void OnModbusConfiguration(object sender, RoutedEventArgs e)
    {
      Result = ConfigurationResult.Modbus;
      TelerikRadWindowExt.HideOverlay(this);
    }

    private void OnDDTPConfiguration(object sender, RoutedEventArgs e)
    {
      Result = ConfigurationResult.DDTP;
      TelerikRadWindowExt.HideOverlay(this);
    }

    private void OnCancel(object sender, RoutedEventArgs e)
    {
      Result = ConfigurationResult.Cancel;
      TelerikRadWindowExt.HideOverlay(this);
    }
  }
}
