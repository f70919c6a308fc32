/*
 * Code-behind for the options panel; it only loads its XAML layout.
 */
using System.Windows.Controls;

namespace QuaveTix.Views.ApexConfigView.Settings.Options
{
    /// <summary>
    /// Interaction logic for OptionsV23Panel.xaml
    /// </summary>
    public partial class OptionsV23Panel : UserControl
    {
        public OptionsV23Panel()
        {
            InitializeComponent();
        }
    }
}
