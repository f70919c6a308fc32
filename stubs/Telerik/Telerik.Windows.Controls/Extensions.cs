// Stand-in for Telerik UI for WPF: tree helpers, theme/localization helpers, element export and
// drag-drop helpers as QuaveTix calls them. An element is exported as it is drawn: as a PNG, or as that
// PNG placed on the sheet of an xlsx workbook (through ClosedXML). Drag tracking is not rebuilt.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace Telerik.Windows.Controls
{
    public static class ParentOfTypeExtensions
    {
        /// <summary>The nearest ancestor of type T (visual parent, else logical parent), or null.</summary>
        public static T ParentOfType<T>(this DependencyObject element)
            where T : DependencyObject
        {
            var parent = GetParent(element);
            while (parent != null && !(parent is T))
            {
                parent = GetParent(parent);
            }
            return (T)parent;
        }

        private static DependencyObject GetParent(DependencyObject element)
        {
            var parent = element is Visual || element is System.Windows.Media.Media3D.Visual3D ? VisualTreeHelper.GetParent(element) : null;
            return parent ?? LogicalTreeHelper.GetParent(element);
        }
    }

    public static class ChildrenOfTypeExtensions
    {
        /// <summary>All descendants of type T, visual and logical, nearest first.</summary>
        public static IEnumerable<T> ChildrenOfType<T>(this DependencyObject element)
            where T : DependencyObject
        {
            var seen = new HashSet<DependencyObject> { element };
            var queue = new Queue<DependencyObject>();
            queue.Enqueue(element);
            while (queue.Count > 0)
            {
                var current = queue.Dequeue();
                var children = new List<DependencyObject>();
                if (current is Visual)
                {
                    for (var i = 0; i < VisualTreeHelper.GetChildrenCount(current); i++)
                    {
                        children.Add(VisualTreeHelper.GetChild(current, i));
                    }
                }
                children.AddRange(LogicalTreeHelper.GetChildren(current).OfType<DependencyObject>());
                foreach (var child in children.Where(seen.Add))
                {
                    if (child is T match)
                    {
                        yield return match;
                    }
                    queue.Enqueue(child);
                }
            }
        }
    }

    /// <summary>Resource keys of the theme's brushes.</summary>
    public static class FluentResourceKey
    {
        /// <summary>The brush of glyphs and markers: the system's control text brush.</summary>
        public static object MarkerBrush => SystemColors.ControlTextBrushKey;
    }

    /// <summary>The culture the controls show their texts and values in.</summary>
    public class LocalizationManager
    {
        public static LocalizationManager Manager { get; set; } = new LocalizationManager();

        public CultureInfo Culture { get; set; } = CultureInfo.CurrentUICulture;
    }
}

namespace Telerik.Windows.Media.Imaging
{
    public static class ExportExtensions
    {
        /// <summary>Draws the element as it is laid out into a bitmap and encodes it into the stream.</summary>
        public static void ExportToImage(this FrameworkElement element, Stream stream, BitmapEncoder encoder)
        {
            var bitmap = new RenderTargetBitmap(
                Math.Max(1, (int)Math.Ceiling(element.ActualWidth)),
                Math.Max(1, (int)Math.Ceiling(element.ActualHeight)),
                96, 96, PixelFormats.Pbgra32);
            bitmap.Render(element);
            encoder.Frames.Add(BitmapFrame.Create(bitmap));
            encoder.Save(stream);
        }

        /// <summary>Writes an xlsx workbook whose one sheet holds the element's image (PNG) at A1.</summary>
        public static void ExportToExcelMLImage(this FrameworkElement element, Stream stream)
        {
            using (var image = new MemoryStream())
            using (var workbook = new ClosedXML.Excel.XLWorkbook())
            {
                element.ExportToImage(image, new PngBitmapEncoder());
                image.Position = 0;
                workbook.Worksheets.Add("Sheet1").AddPicture(image);
                workbook.SaveAs(stream);
            }
        }
    }
}

namespace Telerik.Windows.DragDrop
{
    /// <summary>Reports a finished drag-and-drop; Data is what was dragged.</summary>
    public class DragDropCompletedEventArgs : RoutedEventArgs
    {
        public DragDropCompletedEventArgs(RoutedEvent routedEvent, object source, object data)
            : base(routedEvent, source)
        {
            Data = data;
        }

        public object Data { get; }
    }

    public delegate void DragDropCompletedEventHandler(object sender, DragDropCompletedEventArgs e);

    /// <summary>
    /// Attaches drag-and-drop handlers. Starting and tracking a drag (Telerik's drag-drop service) is
    /// not rebuilt, so nothing here raises DragDropCompleted.
    /// </summary>
    public static class DragDropManager
    {
        public static readonly RoutedEvent DragDropCompletedEvent = EventManager.RegisterRoutedEvent(
            "DragDropCompleted", RoutingStrategy.Bubble, typeof(DragDropCompletedEventHandler), typeof(DragDropManager));

        public static void AddDragDropCompletedHandler(DependencyObject element, DragDropCompletedEventHandler handler)
        {
            (element as UIElement)?.AddHandler(DragDropCompletedEvent, handler);
        }
    }

    public static class DragDropPayloadManager
    {
        /// <summary>The data of the given format in a drag payload (an IDataObject), or null.</summary>
        public static object GetDataFromObject(object draggedData, string format)
        {
            var dataObject = draggedData as IDataObject;
            return dataObject != null && dataObject.GetDataPresent(format) ? dataObject.GetData(format) : null;
        }
    }
}

namespace Telerik.Windows.Controls.DragDrop
{
    // QuaveTix imports this namespace but uses nothing from it.
    internal static class NamespaceHolder
    {
    }
}

namespace Telerik.Windows.Input
{
    // QuaveTix imports this namespace but uses nothing from it.
    internal static class NamespaceHolder
    {
    }
}
