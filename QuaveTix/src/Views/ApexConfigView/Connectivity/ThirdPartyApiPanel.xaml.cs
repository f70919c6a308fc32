/*
 * Hosts the third-party API panel, and its constructor only loads the component defined in XAML.
 */
using System.Windows.Controls;

namespace QuaveTix.Views.ApexConfigView.Connectivity
{
    /// <summary>
    /// Interaction logic for ThirdPartyApiPanel.xaml
    /// </summary>
    public partial class ThirdPartyApiPanel : UserControl
    {
        public ThirdPartyApiPanel()
        {
            InitializeComponent();
        }
    }
}
