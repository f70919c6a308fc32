/*
 * Shows a PDF configuration report for an ApexR or Manifold DDTP view model set as the
 * DataContext. When the DataContext changes to one of them, the view subscribes to its
 * settings-loaded, instrument-updated and DHCP-refresh events, all routed to one handler. That
 * handler builds the matching report from the sender's channels or sequences, generates the PDF
 * and loads the bytes into the viewer, whose document-changed handler then fits the page to width.
 */
using System;
using System.IO;
using System.Windows;
using QuaveTix.Reports;
using QuaveTix.ViewModels.ConfigFiles;
using Telerik.Windows.Controls;
using Telerik.Windows.Documents.Fixed;

namespace QuaveTix.Views.DDTP
{
    /// <summary>
    /// Interaction logic for DDTPPdfReportViewer.xaml
    /// </summary>
    public partial class DDTPPdfReportViewer
    {
        public DDTPPdfReportViewer()
        {
            InitializeComponent();
            // Subscriptions wait for the DataContext, since the view model may be assigned after
            // construction.
            DataContextChanged += OnDataContextChanged;
        }

        private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Any other DataContext type gets no subscriptions, so no report is ever generated for
            // it.
            if (e.NewValue is ApexRDDTPConfigViewModel apexR)
            {
                apexR.SettingsLoaded += OnSettingsLoaded;
                apexR.InstrumentUpdated += OnSettingsLoaded;
                apexR.DHCPSettingsRefreshed += OnSettingsLoaded;
            }
            else if (e.NewValue is ManifoldDDTPConfigViewModel manifold)
            {
                manifold.SettingsLoaded += OnSettingsLoaded;
                manifold.InstrumentUpdated += OnSettingsLoaded;
                manifold.DHCPSettingsRefreshed += OnSettingsLoaded;
            }
        }

        /// <summary>
        /// The event sender, not the current DataContext, picks the report type.
        /// </summary>
        private void OnSettingsLoaded(object sender, EventArgs e)
        {
            if (sender is ApexRDDTPConfigViewModel apexR)
            {
                ApexRConfigurationReport apexRConfigurationReport = new ApexRConfigurationReport(apexR)
                    { Data = ApexRConfigurationReport.ConvertChannelsToReportChannels(apexR.Settings.Channels) };
                apexRConfigurationReport.GeneratePdfReport(apexRConfigurationReport);
                // When generation fails, the viewer keeps showing its previous document.
                if (!apexRConfigurationReport.PDFGenerated)
                    return;
                // The stream wraps the generated byte array so the viewer can read the PDF without
                // a file on disk.
                MemoryStream stream = new MemoryStream(apexRConfigurationReport.GeneratedPdf);
                PdfViewer.DocumentSource = new PdfDocumentSource(stream);
            }
            else if (sender is ManifoldDDTPConfigViewModel manifold)
            {
                ManifoldConfigurationReport manifoldConfigurationReport = new ManifoldConfigurationReport(manifold)
                    { Data = ManifoldConfigurationReport.ConvertSequencesToReportSequences(manifold.Settings.Sequences) };
                manifoldConfigurationReport.GeneratePdfReport(manifoldConfigurationReport);
                if (!manifoldConfigurationReport.PDFGenerated)
                    return;
                MemoryStream stream = new MemoryStream(manifoldConfigurationReport.GeneratedPdf);
                PdfViewer.DocumentSource = new PdfDocumentSource(stream);
            }
        }

        private void PdfViewer_OnDocumentChanged(object sender, DocumentChangedEventArgs e)
        {
            // Runs for every newly loaded report, so each one opens fitted to width.
            PdfViewer.CommandDescriptors.FitToWidthCommandDescriptor.Command.Execute(null);
        }
    }
}
