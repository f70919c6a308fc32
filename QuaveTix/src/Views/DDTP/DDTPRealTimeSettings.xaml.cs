/*
 * Shows whether the instrument is sampling and lets the user start or stop it through a
 * ManifoldDDTPConfigViewModel data context. On Loaded, a one-shot timer is created, but only when
 * that view model is the data context. Each time it fires, the timer asks the view model for the
 * status on the UI thread and then arms itself again, so checks never overlap. The SamplingStatus
 * setter turns each status into button visibility and a heading. Unloaded stops and disposes the
 * timer.
 */
using System.Windows;
using System.Windows.Controls;
using QuaveTix.ViewModels;
using QuaveTix.ViewModels.ConfigFiles;

namespace QuaveTix.Views.DDTP
{
    /// <summary>
    /// Interaction logic for DDTPRealTimeSettings.xaml
    /// </summary>
    public partial class DDTPRealTimeSettings : UserControl
    {

        /// <summary>
        /// Stays null unless Loaded ran while the data context was a ManifoldDDTPConfigViewModel.
        /// </summary>
        System.Timers.Timer SamplingStatusTimer;

        /// <summary>
        /// Milliseconds between the end of one status check and the start of the next.
        /// </summary>
        private int timerInterval = 10000; //10 seconds

        private SamplingStatus samplingStatus;
        /// <summary>
        /// Statuses other than Sampling, Idle and Unknown are stored but leave the buttons and
        /// heading as they were.
        /// </summary>
        public SamplingStatus SamplingStatus
        {
            get => samplingStatus;
            set
            {
                samplingStatus = value;
                // Unknown is shown like Idle: Start visible and Idle heading.
                switch (value)
                {
                    case SamplingStatus.Sampling:
                        this.StartSampleButton.Visibility = Visibility.Collapsed;
                        this.StopSampleButton.Visibility = Visibility.Visible;
                        this.DeviceStatusLabel.Heading = (string)Application.Current.TryFindResource("Label_Instrument_Status_Sampling");
                        break;
                    case SamplingStatus.Idle:
                    case SamplingStatus.Unknown:
                        this.StartSampleButton.Visibility = Visibility.Visible;
                        this.StopSampleButton.Visibility = Visibility.Collapsed;
                        this.DeviceStatusLabel.Heading = (string)Application.Current.TryFindResource("Label_Instrument_Status_Idle");
                        break;
                }
            }
        }

        public DDTPRealTimeSettings()
        {
            InitializeComponent();
            // Sets the field rather than the property, so the setter's Idle display is skipped and
            // the heading can show the separate Unknown text.
            this.samplingStatus = SamplingStatus.Unknown;
            this.DeviceStatusLabel.Heading = (string)Application.Current.TryFindResource("Label_Instrument_Status_Unknown");
        }

        /// <summary>
        /// Runs on a thread-pool thread, not the UI thread.
        /// </summary>
        private void CheckSamplingStatus(object sender, System.Timers.ElapsedEventArgs e)
        {
            try
            {
                // With AutoReset false the timer is already stopped here; restarting it after the
                // check spaces checks 10 s after each one finishes.
                SamplingStatusTimer.Stop();

                // Invoke blocks until the UI thread has run the check, because the SamplingStatus
                // setter changes controls.
                Application.Current.Dispatcher.Invoke(()=>
                {
                    GetDeviceStatus();
                });
                
                SamplingStatusTimer.Start();
            }
            catch
            {
                // ignored
            }
        }

        /// <summary>
        /// Keeps the last status if the data context is no longer the view model.
        /// </summary>
        private void GetDeviceStatus()
        {
            if (this.DataContext is ManifoldDDTPConfigViewModel dataContext)
            {
                this.SamplingStatus = dataContext.GetSamplingStatus();
            }
        }

        private void OnStartSampling(object sender, RoutedEventArgs e)
        {
            if (this.DataContext is ManifoldDDTPConfigViewModel dataContext)
            {
               dataContext.StartSampling();
            }
        }

        private void OnStopSampling(object sender, RoutedEventArgs e)
        {
            if (this.DataContext is ManifoldDDTPConfigViewModel dataContext)
            {
                dataContext.StopSampling();
            }
        }

        /// <summary>
        /// Disposes the timer only if the data context is still the view model.
        /// </summary>
        private void DDTPRealTimeSettings_OnUnloaded(object sender, RoutedEventArgs e)
        {
            if (this.DataContext is ManifoldDDTPConfigViewModel)
            {
                try
                {
                    SamplingStatusTimer.Stop();
                    SamplingStatusTimer.Dispose();
                }
                catch { }
            }

        }

        private void DDTPRealTimeSettings_OnLoaded(object sender, RoutedEventArgs e)
        {
            if (this.DataContext is ManifoldDDTPConfigViewModel)
            {
                // Each Loaded builds a fresh timer, because Unloaded disposes the previous one.
                SamplingStatusTimer = new System.Timers.Timer();
                SamplingStatusTimer.AutoReset = false;
                SamplingStatusTimer.Interval = timerInterval;
                SamplingStatusTimer.Elapsed += CheckSamplingStatus;
                SamplingStatusTimer.Start();
            }


        }
    }
}
