using System.Windows.Controls;

namespace QuaveTix.Views.ApexConfigView.Connectivity
{
  /// <summary>
  ///   Interaction logic for NetworkPrinterPanel.xaml
  /// </summary>
  public partial class NetworkPrinterPanel : UserControl
  {
    /// <summary>
    /// Only loads the XAML; there is no code-behind logic.
    /// </summary>
    public NetworkPrinterPanel()
    {
      InitializeComponent();
    }
  }
}
