// Stand-in for Telerik UI for WPF: the chart (RadCartesianChart), axes, behaviors and render options
// as QuaveTix's graphs use them. The chart keeps its settings and zoom; drawing and laying out the
// chart are not rebuilt.
using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using Telerik.Charting;

namespace Telerik.Charting
{
    public enum AxisHorizontalLocation
    {
        Left,
        Right,
    }

    /// <summary>A range from Minimum to Maximum.</summary>
    public struct ValueRange<T>
        where T : IComparable<T>
    {
        public T Minimum { get; }

        public T Maximum { get; }
    }
}

namespace Telerik.Windows.Controls.ChartView
{
    /// <summary>A chart with a horizontal axis, behaviors and a zoom factor.</summary>
    public class RadCartesianChart : Control
    {
        public static readonly DependencyProperty ZoomProperty =
            DependencyProperty.Register(nameof(Zoom), typeof(Size), typeof(RadCartesianChart),
                new PropertyMetadata(new Size(1, 1), OnZoomChanged));

        public Size Zoom
        {
            get => (Size)GetValue(ZoomProperty);
            set => SetValue(ZoomProperty, value);
        }

        public CartesianAxis HorizontalAxis { get; set; }

        public Collection<ChartBehavior> Behaviors { get; } = new Collection<ChartBehavior>();

        public event EventHandler<ChartZoomChangedEventArgs> ZoomChanged;

        private static void OnZoomChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var chart = (RadCartesianChart)d;
            chart.ZoomChanged?.Invoke(chart, new ChartZoomChangedEventArgs());
        }
    }

    public class ChartZoomChangedEventArgs : EventArgs
    {
    }

    public abstract class ChartBehavior : DependencyObject
    {
    }

    public enum ChartPanZoomMode
    {
        None,
        Horizontal,
        Vertical,
        Both,
    }

    /// <summary>Lets the user pan and zoom (no drawing here, so no user gesture reaches it).</summary>
    public class ChartPanAndZoomBehavior : ChartBehavior
    {
        public ChartPanZoomMode PanMode { get; set; }

        public ChartPanZoomMode ZoomMode { get; set; }
    }

    /// <summary>A chart axis with a title, on the left or right.</summary>
    public abstract class CartesianAxis : Control
    {
        public object Title { get; set; }

        public AxisHorizontalLocation HorizontalLocation { get; set; }
    }

    public class LinearAxis : CartesianAxis
    {
        public double Minimum { get; set; } = double.NegativeInfinity;

        public double Maximum { get; set; } = double.PositiveInfinity;
    }

    public class LogarithmicAxis : CartesianAxis
    {
    }

    /// <summary>
    /// A date/time axis. Its visible range comes from laying out the chart's data, which is not
    /// rebuilt here, so ActualVisibleRange stays at its default and ActualRangeChanged is not raised.
    /// </summary>
    public class DateTimeContinuousAxis : CartesianAxis
    {
        public ValueRange<DateTime> ActualVisibleRange { get; }

        public event EventHandler<DateTimeRangeChangedEventArgs> ActualRangeChanged;
    }

    public class DateTimeRangeChangedEventArgs : EventArgs
    {
    }

    public enum ChartAnnotationLabelLocation
    {
        Left,
        Right,
        Top,
        Bottom,
    }

    /// <summary>Where and how an annotation's label is placed.</summary>
    public class ChartAnnotationLabelDefinition
    {
        public ChartAnnotationLabelLocation Location { get; set; }

        public HorizontalAlignment HorizontalAlignment { get; set; }

        public VerticalAlignment VerticalAlignment { get; set; }
    }

    public enum DefaultVisualsRenderMode
    {
        Separate,
        Batch,
    }

    /// <summary>How a series is drawn.</summary>
    public abstract class ChartRenderOptions
    {
        public DefaultVisualsRenderMode DefaultVisualsRenderMode { get; set; }
    }

    public class BitmapRenderOptions : ChartRenderOptions
    {
    }

    public class Direct2DRenderOptions : ChartRenderOptions
    {
        public SharpDX.Direct2D1.AntialiasMode AntialiasMode { get; set; }

        /// <summary>Direct2D drawing is not rebuilt here, so no hardware device is offered for it.</summary>
        public static bool IsHardwareDeviceAvailable()
        {
            return false;
        }
    }
}
