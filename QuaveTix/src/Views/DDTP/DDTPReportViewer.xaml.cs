/*
 * Shows a Telerik report of the configuration held by the control's data context, which is either
 * an ApexR or a Manifold DDTP view model. On a data context change the control subscribes to that
 * model's events. Each SettingsLoaded builds a new report from the model's channels or sequences,
 * and instrument updates refresh it. For the Manifold model, becoming visible before all sequences
 * are processed shows a progress overlay; SequencesProcessed advances it, and SequencesLoaded or a
 * cancel removes it and refreshes the report.
 */
using QuaveTix.Controls;
using QuaveTix.Helpers;
using QuaveTix.Reports;
using QuaveTix.ViewModels;
using QuaveTix.ViewModels.ConfigFiles;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Threading;

namespace QuaveTix.Views.DDTP
{
    /// <summary>
    /// Interaction logic for DDTPReportViewer.xaml
    /// </summary>
    public partial class DDTPReportViewer : UserControl
    {
        /// <summary>
        /// Overlay for the current showing; stays null until the control first becomes visible with
        /// unfinished Manifold sequences, and is replaced on each such showing.
        /// </summary>
        LorledorProgressBar lorledorProgressBar;

        public DDTPReportViewer()
        {
            InitializeComponent();
            DataContextChanged += OnDataContextChanged;
            IsVisibleChanged += OnIsVisibleChanged;
        }

        private void OnIsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Only the Manifold model drives the progress overlay; with an ApexR or any other
            // context, visibility changes do nothing.
            var vm = DataContext as ManifoldDDTPConfigViewModel;
            if (vm != null)
            {
                if((bool)e.NewValue)
                {
                    // Nothing is left to wait for, so no overlay is shown.
                    if (vm.Settings.ManifoldSequencesCompleted)
                    {
                        return;
                    }
                    // Hides any overlay left from an earlier showing before replacing it, so two
                    // overlays are not stacked.
                    lorledorProgressBar?.HideOverlay();
                    var cancellationToken = new CancellationTokenSource();
                    // The bar starts where processing stands: with MaxManifoldSequences 100 and
                    // ProcessedSequnces 40 it opens at 40 of 100 rather than at zero.
                    lorledorProgressBar = new LorledorProgressBar()
                    {
                        ProgressLabel = (string)TryFindResource("Window_Title_Exporting_Data"),
                        ProgressBar = { IsIndeterminate = false, Maximum = vm.Settings.MaxManifoldSequences, Value = vm.Settings.ProcessedSequnces },
                        CancellationTokenSource = cancellationToken
                    };
                    lorledorProgressBar.ShowOverlay();
                    lorledorProgressBar.CancelEvent += OnCanceled;
                }
            }
        }

        private void OnCanceled(object sender, EventArgs e)
        {
            // Hides the overlay that raised the cancel and refreshes the report.
            var bar = sender as LorledorProgressBar;
            if (bar != null)
            {
                bar.HideOverlay();
                ReportViewer.RefreshReport();
            }
        }

        private void OnSequencesLoaded(object sender, EventArgs e)
        {
            ReportViewer.RefreshReport();
            lorledorProgressBar?.HideOverlay();
        }

        private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if(e.NewValue is ApexRDDTPConfigViewModel main)
            {
                main.SettingsLoaded += OnSettingsLoaded;
                main.InstrumentUpdated += OnInstrumentUpdated;
            }
            else if (e.NewValue is ManifoldDDTPConfigViewModel manifold)
            {
                manifold.SettingsLoaded += OnSettingsLoaded;
                manifold.SequencesProcessed += OnSequencesProcessed;
                manifold.SequencesLoaded += OnSequencesLoaded;
                manifold.InstrumentUpdated += OnInstrumentUpdated;
            }
        }

        private void OnInstrumentUpdated(object sender, EventArgs e)
        {
            ReportViewer.RefreshReport();
        }

        private void OnSequencesProcessed(object sender, int value)
        {
            if(lorledorProgressBar is null)
            {
                return;
            }
            // Invoke runs the update on the application's dispatcher thread, since WPF controls
            // may only be changed there, so the handler also works if the event is raised on
            // another thread.
            Application.Current.Dispatcher.Invoke(() =>
            {
                lorledorProgressBar.ProgressBar.Value = value;
            });
        }

        private void OnSettingsLoaded(object sender, EventArgs e)
        {
            if (sender is ApexRDDTPConfigViewModel vm1)
            {
                var report = new ApexRConfigurationReport(vm1)
                {
                    Data = ApexRConfigurationReport.ConvertChannelsToReportChannels(vm1.Settings.Channels),
                };
                // InstanceReportSource gives the viewer this already built report object rather
                // than a report type to construct.
                ReportViewer.ReportSource = new Telerik.Reporting.InstanceReportSource { ReportDocument = report };
            }
            else if(sender is ManifoldDDTPConfigViewModel vm2)
            {
                var report = new ManifoldConfigurationReport(vm2)
                {
                    Data = ManifoldConfigurationReport.ConvertSequencesToReportSequences(vm2.Settings.Sequences)
                };
                ReportViewer.ReportSource = new Telerik.Reporting.InstanceReportSource { ReportDocument = report };
            }
        }
    }
}
