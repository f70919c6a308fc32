/*
 * Prompts for a password in an overlay: the password box takes focus once the control has loaded,
 * and each change in the box is copied into Password. A click records OK only when the sender is
 * OkButton and Cancel for any other sender, then HideOverlay closes the overlay.
 */
using QuaveTix.Helpers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using Telerik.Windows.Controls;

namespace QuaveTix.Views.ApexConfigView.Connectivity
{
  /// <summary>
  ///   Interaction logic for WifiCertsPasswordControl.xaml
  /// </summary>
  public partial class WifiCertsPasswordControl : System.Windows.Controls.UserControl
  {
    public DialogResult Result
    {
      get;
      private set;
    }

    public string Password
    {
      get;
      private set;
    }

    public WifiCertsPasswordControl()
    {
      InitializeComponent();
      Loaded += OnLoaded;
    }

    private void OnLoaded(object sender, RoutedEventArgs e)
    {
      TextBoxPassword.Focus();
    }

    private void ButtonBase_OnClick(object sender, RoutedEventArgs e)
    {
      if (sender is RadButton button
          && button == OkButton)
      {
        Result = DialogResult.OK;
      }
      else
      {
        Result = DialogResult.Cancel;
      }
      this.HideOverlay();
    }

    private void RadPasswordBox_OnPasswordChanged(object sender,
      RoutedEventArgs e)
    {
      var passwordControl = sender as RadPasswordBox;
      // Password becomes null when the sender is not a RadPasswordBox.
      Password = passwordControl?.Password;
    }
  }
}
