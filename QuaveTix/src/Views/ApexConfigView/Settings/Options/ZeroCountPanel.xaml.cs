/*
 * Code-behind for the zero-count settings panel, which reads its view model from DataContext and
 * keeps the two time pickers within allowed values. A cleared picker sets its zero-count field to
 * 0. An entered sample time is clamped to between 6 seconds and one hour, and the picker is
 * reloaded from the model after each correction.
 */
namespace QuaveTix.Views.ApexConfigView.Settings.Options
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using Telerik.Windows.Controls.TimeSpanPicker;

    public partial class ZeroCountPanel : UserControl
    {
        public ZeroCountPanel() : base()
        {
            InitializeComponent();
        }
    
        /// <summary>
        /// Null when DataContext is not a GalriNorViewModelBase, in which case the handler changes
        /// nothing.
        /// </summary>
        QuaveTix.ViewModels.GalriNorViewModelBase GalriNorViewModel
        {
            get { return (this.DataContext as QuaveTix.ViewModels.GalriNorViewModelBase); }
        }

        private void TimePickerChanged(object sender, ValueChangedEventArgs e)
        {
            if(!e.NewValue.HasValue && (this.GalriNorViewModel != null))
            {
                if((sender.Equals(this.SampleTimerPicker)))
                {
                    this.GalriNorViewModel.Settings.zeroCountParam.timer = 0;
                }
                else if (sender.Equals(this.DelayTimePicker))
                {
                    this.GalriNorViewModel.Settings.zeroCountParam.delayTimer = 0;
                }

                (sender as Telerik.Windows.Controls.RadTimeSpanPicker).GetBindingExpression(Telerik.Windows.Controls.RadTimeSpanPicker.ValueProperty).UpdateTarget();
            }

            if(this.GalriNorViewModel != null)
            {
                if (sender is Telerik.Windows.Controls.RadTimeSpanPicker picker)
                {
                    // Only the sample timer is clamped; the delay timer accepts any non-null
                    // value. Because the upper check is TotalHours > 1, exactly one hour is kept,
                    // while 90 minutes (1.5 h) becomes 3600 seconds.
                    if (e.NewValue.HasValue && picker == this.SampleTimerPicker)
                    {
                        if (e.NewValue.Value.TotalSeconds < 6)
                        {
                            this.GalriNorViewModel.Settings.zeroCountParam.timer = 6;
                            picker.GetBindingExpression(Telerik.Windows.Controls.RadTimeSpanPicker.ValueProperty).UpdateTarget();
                        }
                        else if (e.NewValue.Value.TotalHours > 1)
                        {
                            this.GalriNorViewModel.Settings.zeroCountParam.timer = (int)TimeSpan.FromHours(1).TotalSeconds;
                            picker.GetBindingExpression(Telerik.Windows.Controls.RadTimeSpanPicker.ValueProperty).UpdateTarget();
                        }
                    }
                }
            }
        }
    }
}
