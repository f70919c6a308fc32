/*
 * Code-behind for a collapsible data type selection section with header and channel-type header
 * properties. Double-clicking runs the view model's AddCommand when it allows execution. A larger
 * color editor can also set a series' color.
 */
namespace QuaveTix.Views.Data.Graphs.SettingsPanel {
	using System.Windows;
	using System.Windows.Controls;

	using Fonts;
	using ViewModels.Graphs;
	using DialogResult = System.Windows.Forms.DialogResult;
	using QuaveTix.Helpers;
	using System.Windows.Input;
	using Telerik.Windows.Controls;

	/// <summary>
	/// Interaction logic for DataTypeSelection.xaml
	/// </summary>
	public partial class DataTypeSelection : UserControl {
		public DataTypeSelection() {
			this.InitializeComponent();
		}

		public string ChannelTypeHeader {
			get { return (string)this.GetValue(ChannelTypeHeaderProperty); }
			set { this.SetValue(ChannelTypeHeaderProperty, value); }
		}

		public string Header {
			get { return (string)this.GetValue(HeaderProperty); }
			set { this.SetValue(HeaderProperty, value); }
		}

		/// <summary>
		/// Any visibility other than Collapsed counts as open; the chevron points down when open
		/// and right when closed.
		/// </summary>
		private void Collapse_OnClick(object sender, RoutedEventArgs e) {
			if (MainContent.Visibility == Visibility.Collapsed) {
				MainContent.Visibility = Visibility.Visible;
				ExpandCollapseIcon.Icon = MaterialIcon.chevron_down;
			}
			else {
				MainContent.Visibility = Visibility.Collapsed;
				ExpandCollapseIcon.Icon = MaterialIcon.chevron_right;
			}
		}

		private void Control_OnMouseDoubleClick(object sender, MouseButtonEventArgs e) {
			var viewModel = this.DataContext as GraphAxisSettingsViewModel;
			// CanExecute is checked first, so a double-click does nothing when adding is not
			// allowed or the DataContext is not a GraphAxisSettingsViewModel.
			if (viewModel != null && viewModel.AddCommand.CanExecute((null))) {
				viewModel.AddCommand.Execute(null);
			}
		}

		private void MoreColors_Click(object sender, RoutedEventArgs e) {
			var def = sender as FrameworkElement;
			if (def == null) { return; }
			// Acts only on series settings rows; other data contexts are ignored.
			if (def.DataContext is GraphAxisSettingsViewModel.GraphSeriesSettingsViewModel viewModel) {
				var parent = def.ParentOfType<Telerik.Windows.Controls.RadColorPicker>();
				if (parent == null) { return; }
				// The picker's dropdown closes first. The popup starts at the series' color and
				// writes the chosen color back only on OK.
				parent.IsDropDownOpen = false;
				var control = new ColorEditorPopup();
				control.ColorEditor.InitialColor = viewModel.Color;
				control.ShowOverlay(() => {
					if (control.Result != DialogResult.OK) { return; }
					viewModel.Color = control.ColorEditor.SelectedColor;
				});
			}
		}

		/// <summary>
		/// Defaults to null, unlike Header, whose default is the text "Header".
		/// </summary>
		public static readonly DependencyProperty ChannelTypeHeaderProperty = DependencyProperty.Register("ChannelTypeHeader", typeof(string), typeof(DataTypeSelection),
			new PropertyMetadata(default(string)));

		public static readonly DependencyProperty HeaderProperty = DependencyProperty.Register("Header", typeof(string), typeof(DataTypeSelection),
			new PropertyMetadata("Header"));
	}
}
