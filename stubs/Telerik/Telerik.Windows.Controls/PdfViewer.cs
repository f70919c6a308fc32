// Stand-in for Telerik UI for WPF: the PDF viewer and its toolbar as QuaveTix's report views use them.
// The viewer keeps its document and reports each change; drawing PDF pages is not rebuilt.
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Telerik.Windows.Documents.Fixed;

namespace Telerik.Windows.Controls
{
    public class RadPdfViewer : Control
    {
        public static readonly DependencyProperty DocumentSourceProperty =
            DependencyProperty.Register(nameof(DocumentSource), typeof(PdfDocumentSource), typeof(RadPdfViewer),
                new PropertyMetadata(null, OnDocumentSourceChanged));

        public PdfDocumentSource DocumentSource
        {
            get => (PdfDocumentSource)GetValue(DocumentSourceProperty);
            set => SetValue(DocumentSourceProperty, value);
        }

        public PdfViewerCommandDescriptors CommandDescriptors { get; } = new PdfViewerCommandDescriptors();

        public event EventHandler<DocumentChangedEventArgs> DocumentChanged;

        private static void OnDocumentSourceChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var viewer = (RadPdfViewer)d;
            viewer.DocumentChanged?.Invoke(viewer, new DocumentChangedEventArgs());
        }
    }

    public class DocumentChangedEventArgs : EventArgs
    {
    }

    /// <summary>The viewer's commands.</summary>
    public class PdfViewerCommandDescriptors
    {
        /// <summary>Scales pages to the viewer's width (pages are not drawn here, so it has no effect).</summary>
        public CommandDescriptor FitToWidthCommandDescriptor { get; } = new CommandDescriptor(new RoutedUICommand("Fit to width", "FitToWidth", typeof(PdfViewerCommandDescriptors)));
    }

    public class CommandDescriptor
    {
        public CommandDescriptor(ICommand command)
        {
            Command = command;
        }

        public ICommand Command { get; }
    }

    /// <summary>The toolbar of a viewer.</summary>
    public class RadPdfViewerToolBar : Control
    {
        public static readonly DependencyProperty RadPdfViewerProperty =
            DependencyProperty.Register(nameof(RadPdfViewer), typeof(RadPdfViewer), typeof(RadPdfViewerToolBar));

        public RadPdfViewer RadPdfViewer
        {
            get => (RadPdfViewer)GetValue(RadPdfViewerProperty);
            set => SetValue(RadPdfViewerProperty, value);
        }
    }
}
