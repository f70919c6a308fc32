/*
 * Code-behind for a chart panel that tracks the horizontal zoom factor and offers a command to
 * copy the chart's visible date range into the graph settings. Zoom changes update ZoomLevel,
 * which re-announces CopyDatesCommand so bound controls fetch a fresh command and requery whether
 * copying is allowed. Any change of the date axis's actual range resets the zoom to 1×1.
 * RelayCommand wraps a parameterless action and an optional condition for WPF command binding.
 */
namespace QuaveTix.Views.Data.Graphs {
	using System.Windows;

	using Telerik.Windows.Controls.ChartView;
	using System.Windows.Input;
	using System.Windows.Controls;
	using System;
	using System.ComponentModel;
	using System.Runtime.CompilerServices;
	using Telerik.Charting;

	/// <summary>
	/// Interaction logic for GraphViewPanel.xaml
	/// </summary>
	public partial class GraphViewPanel : UserControl, INotifyPropertyChanged {
		public GraphViewPanel() {
			InitializeComponent();
			// Subscribed once here; from then on every change of the axis's actual range resets
			// the zoom.
			DateTimeContinuousAxis.ActualRangeChanged += DateTimeContinuousAxisOnActualRangeChanged;
		}

		public ICommand CopyDatesCommand {
			get {
				// A new instance on every read, so announcing this property makes bindings pick up
				// a fresh command.
				return new RelayCommand(CopyDates, CanCopyDates);
			}
		}

		double zoomLevel;

		public double ZoomLevel {
			get { return zoomLevel; }
			set {
				if (zoomLevel == value) {
					return;
				}
				var oldValue = ZoomLevel;
				// The old command instance is kept so the notification carries both before and
				// after values.
				var oldValue2 = CopyDatesCommand;
				zoomLevel = value;
				OnPropertyChanged(nameof(CopyDatesCommand), oldValue2, CopyDatesCommand);
				OnPropertyChanged(nameof(ZoomLevel), oldValue, ZoomLevel);
			}
		}

		private bool CanCopyDates() {
			// Enabled only when zoomed in horizontally: a zoom width of 2 allows copying, while
			// the reset width of 1 does not.
			return ZoomLevel > 1;
		}

		private void Chart_OnZoomChanged(object sender, ChartZoomChangedEventArgs e) {
			// Only the width factor is tracked, so vertical zoom alone never enables CopyDates.
			ZoomLevel = Chart.Zoom.Width;
		}

		private void CopyDates() {
			// Does nothing unless the panel's DataContext is a GraphsViewModel.
			var v = this.DataContext as GraphsViewModel;

			if (v != null) {
				// The currently visible minimum and maximum of the date axis become the settings'
				// start and end dates.
				v.Settings.DataStartDate = DateTimeContinuousAxis.ActualVisibleRange.Minimum;
				v.Settings.DataEndDate = DateTimeContinuousAxis.ActualVisibleRange.Maximum;
			}
		}

		private void DateTimeContinuousAxisOnActualRangeChanged(object sender, DateTimeRangeChangedEventArgs e) {
			//Force the graph to reset the zoom
			Chart.Zoom = new Size(1, 1);
		}

		private void ZoomOut(object sender, RoutedEventArgs e) {
			Chart.Zoom = new Size(1, 1);
		}

		#region INotifyPropertyChanged Members

		[NonSerialized]
		private PropertyChangedEventHandler propertyChanged;

		public event PropertyChangedEventHandler PropertyChanged {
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
			var handler = propertyChanged;
			if (handler != null) {
				handler(this, new PropertyChangedEventArgs(propertyName));
			}
		}

		protected void OnPropertyChanged(string propertyName, object before, object after) {
			ViewModels.PropertyChangedNotificationInterceptor.Intercept(this, () => OnPropertyChanged(propertyName), propertyName, before, after);
		}

		#endregion
	}

	public class RelayCommand : ICommand {
		private readonly Func<bool> canExecuteEvaluator;

		private readonly Action methodToExecute;

		/// <summary>
		/// Without an evaluator, CanExecute always returns true.
		/// </summary>
		public RelayCommand(Action methodToExecute, Func<bool> canExecuteEvaluator = null) {
			this.methodToExecute = methodToExecute;
			this.canExecuteEvaluator = canExecuteEvaluator;
		}

		public event EventHandler CanExecuteChanged {
			add {
				// Forwards to CommandManager.RequerySuggested, so WPF re-asks CanExecute on its
				// own requery events and this class never raises the event.
				CommandManager.RequerySuggested += value;
			}

			remove {
				CommandManager.RequerySuggested -= value;
			}
		}

		public bool CanExecute(object parameter) {
			if (this.canExecuteEvaluator == null) {
				return true;
			}
			else {
				var result = this.canExecuteEvaluator.Invoke();
				return result;
			}
		}

		public void Execute(object parameter) {
			// The command parameter is ignored.
			this.methodToExecute.Invoke();
		}
	}
}
