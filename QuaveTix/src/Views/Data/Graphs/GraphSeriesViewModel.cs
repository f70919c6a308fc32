/*
 * Holds the display state of one chart series (its points, color, axis, value range, average,
 * visibility and selection) and reports changes through PropertyChanged for binding. Each setter
 * returns early on an equal value, captures the old value, stores the new one and passes the name,
 * old value and new value to the interceptor overload of OnPropertyChanged. DisplayName and
 * StrokeThickness are computed, so the setters they depend on (Location, DataType and Selected)
 * read the computed value before changing their field and announce it alongside their own change.
 * Update copies a settings row's color and assigns an axis in one call.
 */
namespace QuaveTix.Views.Data.Graphs {
	using System;
	using System.ComponentModel;
	using System.Runtime.CompilerServices;

	using Telerik.Windows.Controls.ChartView;

	using QuaveTix.ViewModels.DataTables;
	using System.Windows.Media;
	using System.Collections.ObjectModel;
	using ViewModels.Graphs;

	public class GraphSeriesViewModel : INotifyPropertyChanged {
		public static readonly double DefaultSelectedThickness = 5.0;

		private static readonly double DefaultStrokeThickness = 1.0;

		private double average;

		private CartesianAxis axis;

		private Color color;

		private ColumnSelectionItem dataType;

		private bool isVisible = true;

		private ObservableCollection<GraphsViewModel.GraphLineDataPointViewModel> items;

		private string location;

		private double max;

		private double min;

		private ChartRenderOptions renderOptions;

		private bool selected;

		public double Average {
			get {
				return average;
			}
			set {
				if (average != value) {
					var oldValue = Average;
					average = value;
					OnPropertyChanged(nameof(Average), oldValue, Average);
				}
			}
		}

		public CartesianAxis Axis {
			get {
				return axis;
			}
			set {
				if (Equals(axis, value)) {
					return;
				}
				var oldValue = Axis;
				axis = value;
				OnPropertyChanged(nameof(Axis), oldValue, Axis);
			}
		}

		public Color Color {
			get {
				return color;
			}
			set {
				// The static Color.Equals compares the channel values, so assigning an identical
				// color raises nothing.
				if (Color.Equals(color, value)) {
					return;
				}
				var oldValue = Color;
				color = value;
				OnPropertyChanged(nameof(Color), oldValue, Color);
			}
		}

		public ColumnSelectionItem DataType {
			get {
				return dataType;
			}
			set {
				if (Equals(dataType, value)) {
					return;
				}
				var oldValue = DataType;
				// DisplayName is computed from dataType, so its old text must be read before the
				// field changes; read afterwards it would already show the new text.
				var oldValueDisplayName = DisplayName;
				dataType = value;
				OnPropertyChanged(nameof(DisplayName), oldValueDisplayName, DisplayName);
				OnPropertyChanged(nameof(DataType), oldValue, DataType);
			}
		}

		/// <summary>
		/// Built on every read; with Location "A" and no DataType it yields "A : ", and a null
		/// Location gives " : " followed by the data type's name.
		/// </summary>
		public string DisplayName { get { return $"{Location} : {DataType?.DisplayName}"; } }

		public bool IsVisible {
			get {
				return isVisible;
			}
			set {
				if (isVisible == value) {
					return;
				}
				var oldValue = IsVisible;
				isVisible = value;
				OnPropertyChanged(nameof(IsVisible), oldValue, IsVisible);
			}
		}

		public ObservableCollection<GraphsViewModel.GraphLineDataPointViewModel> Items {
			get {
				return items;
			}
			set {
				if (Equals(items, value)) {
					return;
				}
				var oldValue = Items;
				items = value;
				OnPropertyChanged(nameof(Items), oldValue, Items);
			}
		}

		public string Location {
			get {
				return location;
			}
			set {
				if (string.Equals(location, value, StringComparison.Ordinal)) {
					return;
				}
				var oldValue = Location;
				// Captured before the assignment for the same reason as in DataType.
				var oldValueDisplayName = DisplayName;
				location = value;
				OnPropertyChanged(nameof(DisplayName), oldValueDisplayName, DisplayName);
				OnPropertyChanged(nameof(Location), oldValue, Location);
			}
		}

		public double Max {
			get {
				return max;
			}
			set {
				if (max == value) {
					return;
				}
				var oldValue = Max;
				max = value;
				OnPropertyChanged(nameof(Max), oldValue, Max);
			}
		}

		public double Min {
			get {
				return min;
			}
			set {
				if (min == value) {
					return;
				}
				var oldValue = Min;
				min = value;
				OnPropertyChanged(nameof(Min), oldValue, Min);
			}
		}

		public ChartRenderOptions RenderOptions {
			get {
				return renderOptions;
			}
			set {
				if (Equals(renderOptions, value)) {
					return;
				}
				var oldValue = RenderOptions;
				renderOptions = value;
				OnPropertyChanged(nameof(RenderOptions), oldValue, RenderOptions);
			}
		}

		public bool Selected {
			get {
				return selected;
			}
			set {
				if (selected == value) {
					return;
				}
				var oldValue = Selected;
				// StrokeThickness depends on selected, so its old value (1.0 or 5.0) is taken
				// before the field flips.
				var oldStroke = StrokeThickness;
				selected = value;
				OnPropertyChanged(nameof(StrokeThickness), oldStroke, StrokeThickness);
				OnPropertyChanged(nameof(Selected), oldValue, Selected);
			}
		}

		/// <summary>
		/// 5.0 when selected and 1.0 otherwise; only the selected thickness is public.
		/// </summary>
		public double StrokeThickness { get { return Selected == true ? DefaultSelectedThickness : DefaultStrokeThickness; } }

		/// <summary>
		/// Both assignments go through their setters, so only a color or axis that actually differs
		/// raises a notification; row must not be null.
		/// </summary>
		public void Update(GraphAxisSettingsViewModel.GraphSeriesSettingsViewModel row, CartesianAxis axis) {
			Color = row.Color;
			Axis = axis;
		}


		#region INotifyPropertyChanged Members

		/// <summary>
		/// Keeps the subscriber list out of serialization.
		/// </summary>
		[NonSerialized]
		private PropertyChangedEventHandler propertyChanged;

		public event PropertyChangedEventHandler PropertyChanged {
			// Lock-free add: combines from a snapshot and swaps the result in only if the field
			// still holds that snapshot, retrying when another thread changed it in between.
			add {
				PropertyChangedEventHandler handler2;
				var propertyChanged = this.propertyChanged;
				PropertyChangedEventHandler handler;
				do {
					handler = propertyChanged;
					handler2 = (PropertyChangedEventHandler)Delegate.Combine(handler, value);
					propertyChanged = System.Threading.Interlocked.CompareExchange(ref this.propertyChanged, handler2, handler);
				} while (propertyChanged != handler);
			}
			// Same retry loop as add, using Delegate.Remove.
			remove {
				PropertyChangedEventHandler handler2;
				var propertyChanged = this.propertyChanged;
				PropertyChangedEventHandler handler;
				do {
					handler = propertyChanged;
					handler2 = (PropertyChangedEventHandler)Delegate.Remove(handler, value);
					propertyChanged = System.Threading.Interlocked.CompareExchange(ref this.propertyChanged, handler2, handler);
				} while (propertyChanged != handler);
			}
		}

		protected void OnPropertyChanged(string propertyName) {
			// Reading the field into a local keeps a concurrent removal from nulling it between
			// the check and the call.
			var handler = propertyChanged;
			if (handler != null) {
				handler(this, new PropertyChangedEventArgs(propertyName));
			}
		}

		protected void OnPropertyChanged(string propertyName, object before, object after) {
			// Does not raise the event itself; it passes the interceptor a callback that raises
			// it, along with the property name and the before and after values.
			ViewModels.PropertyChangedNotificationInterceptor.Intercept(this, () => OnPropertyChanged(propertyName), propertyName, before, after);
		}

		#endregion
	}
}
