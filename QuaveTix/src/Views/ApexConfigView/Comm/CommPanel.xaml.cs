/*
 * Code-behind for the communication panel, which only builds its XAML-defined content.
 */
using System.Windows.Controls;
using System.Windows.Markup;

namespace QuaveTix.Views.ApexConfigView.Comm;

public partial class CommPanel : UserControl, IComponentConnector
{
	public CommPanel()
	{
		this.InitializeComponent();
	}
}
