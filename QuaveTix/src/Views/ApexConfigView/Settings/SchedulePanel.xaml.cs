/*
 * Hosts the schedule editor and exposes its start schedule as a bindable dependency property.
 * Removing the DataContext clears StartSchedule. Clearing the time picker resets the schedule's
 * start time to zero.
 */
using System.Windows;
using System.Windows.Controls;
using QuaveTix.ViewModels;
using QuaveTix.ViewModels.Schedule;
using Telerik.Windows.Controls.TimeSpanPicker;

namespace QuaveTix.Views.ApexConfigView.Settings
{
    /// <summary>
    /// Interaction logic for SchedulePanel.xaml
    /// </summary>
    public partial class SchedulePanel : UserControl
    {
        public ScheduleViewModel StartSchedule
        {
            get => (ScheduleViewModel)GetValue(StartScheduleProperty);
            set => SetValue(StartScheduleProperty, value);
        }

        /// <summary>
        /// The default is null, so StartSchedule is unset until something assigns or binds it.
        /// </summary>
        public static readonly DependencyProperty StartScheduleProperty = DependencyProperty.Register(
            "StartSchedule", typeof(ScheduleViewModel), typeof(SchedulePanel), new PropertyMetadata(default(ScheduleViewModel)));

        public SchedulePanel()
        {
            InitializeComponent();
            this.DataContextChanged += OnDataContextChanged;
        }
        private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Only the null case is handled here; a new non-null DataContext leaves StartSchedule
            // unchanged.
            if (DataContext == null)
            {
                StartSchedule = null;
                return;
            }
        }

        private GalriNorViewModelBase GalriNorViewModel => DataContext as GalriNorViewModelBase;

        private void TimePickerChanged(object sender, ValueChangedEventArgs e)
        {
            // A picker without a value becomes a start time of 0 rather than staying empty. This
            // requires StartSchedule to be set whenever a view model is present.
            if (!e.NewValue.HasValue && GalriNorViewModel != null)
            {
                StartSchedule.StartTime = 0;
            }
        }
    }
}
