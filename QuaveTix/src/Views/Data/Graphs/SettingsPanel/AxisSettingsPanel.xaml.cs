/*
 * Code-behind for a collapsible axis settings section. It has a header text property, a toggle
 * that shows or hides the main content, a handler that pushes the grid's selected control lines
 * into the GraphAxisSettingsViewModel, and a larger color editor for a control line's color.
 */
namespace QuaveTix.Views.Data.Graphs.SettingsPanel {
	using System.Collections.ObjectModel;
	using System.Windows;
	using System.Windows.Controls;

	using Fonts;

	using Helpers;

	using ViewModels.Graphs;
	using DialogResult = System.Windows.Forms.DialogResult;
	using QuaveTix.Helpers;
	using Castle.Core.Internal;
	using Telerik.Windows.Controls;

	/// <summary>
	/// Interaction logic for AxisSettingsPanel.xaml
	/// </summary>
	public partial class AxisSettingsPanel : UserControl {
		public AxisSettingsPanel() {
			this.InitializeComponent();
		}

		public string Header {
			get { return (string)this.GetValue(HeaderProperty); }
			set { this.SetValue(HeaderProperty, value); }
		}

		/// <summary>
		/// Shows the text "Header" when nothing is set.
		/// </summary>
		public static readonly DependencyProperty HeaderProperty = DependencyProperty.Register("Header", typeof(string), typeof(AxisSettingsPanel),
			new PropertyMetadata("Header"));

		private void Collapse_OnClick(object sender, RoutedEventArgs e) {
			// Any visibility other than Collapsed counts as open; the chevron points down when
			// open and right when closed.
			if (MainContent.Visibility == Visibility.Collapsed) {
				MainContent.Visibility = Visibility.Visible;
				ExpandCollapseIcon.Icon = MaterialIcon.chevron_down;
			}
			else {
				MainContent.Visibility = Visibility.Collapsed;
				ExpandCollapseIcon.Icon = MaterialIcon.chevron_right;
			}
		}

		private void DataControl_OnSelectionChanged(object sender, SelectionChangeEventArgs e) {
			var viewModel = this.DataContext as GraphAxisSettingsViewModel;
			if (viewModel != null) {
				var grid = sender as Telerik.Windows.Controls.RadGridView;
				if (grid != null) {
					// An empty selection is stored as null; otherwise the grid's own
					// selected-items collection is handed over, cast rather than copied.
					viewModel.SelectedControlLines = grid.SelectedItems.IsNullOrEmpty() ? null : (ObservableCollection<object>)grid.SelectedItems;
				}
			}
		}

		private void MoreColors_Click(object sender, RoutedEventArgs e) {
			var def = sender as FrameworkElement;
			if (def == null) { return; }
			if (def.DataContext is GraphControlLineSettingsViewModel viewModel) {
				var parent = def.ParentOfType<Telerik.Windows.Controls.RadColorPicker>();
				if (parent == null) { return; }
				// The picker's dropdown closes before the editor opens. The editor starts from the
				// line's current color, and the chosen color is applied only when the popup closes
				// with OK.
				parent.IsDropDownOpen = false;
				var control = new ColorEditorPopup();
				control.ColorEditor.InitialColor = viewModel.Color;
				control.ShowOverlay(() => {
					if (control.Result != DialogResult.OK) { return; }
					viewModel.Color = control.ColorEditor.SelectedColor;
				});
			}
		}
	}
}
