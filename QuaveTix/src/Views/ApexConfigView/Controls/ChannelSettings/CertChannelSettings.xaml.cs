/*
 * Code-behind for a control that only loads its XAML markup in the constructor.
 */
using System.Windows.Controls;

namespace QuaveTix.Views.ApexConfigView.Controls.ChannelSettings
{
    public partial class CertChannelSettings : UserControl
    {
        public CertChannelSettings()
        {
            InitializeComponent();
        }
    }
}
