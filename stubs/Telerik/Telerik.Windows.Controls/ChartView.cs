// Stand-in for Telerik UI for WPF: the chart (RadCartesianChart), axes, behaviors, render options, and
// the series and annotation providers with the line series and grid-line annotation they describe, as
// QuaveTix's graphs use them. The chart keeps its settings, zoom and providers (bound to the graph's
// series and control lines); making series from them, drawing and laying out the chart are not rebuilt.
using System;
using System.Collections;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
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

        public static readonly DependencyProperty SeriesProviderProperty =
            DependencyProperty.Register(nameof(SeriesProvider), typeof(ChartSeriesProvider), typeof(RadCartesianChart));

        public static readonly DependencyProperty AnnotationsProviderProperty =
            DependencyProperty.Register(nameof(AnnotationsProvider), typeof(ChartAnnotationsProvider), typeof(RadCartesianChart));

        public CartesianAxis HorizontalAxis { get; set; }

        /// <summary>The series to show (making them from it is not rebuilt).</summary>
        public ChartSeriesProvider SeriesProvider
        {
            get => (ChartSeriesProvider)GetValue(SeriesProviderProperty);
            set => SetValue(SeriesProviderProperty, value);
        }

        /// <summary>The annotations to show (making them from it is not rebuilt).</summary>
        public ChartAnnotationsProvider AnnotationsProvider
        {
            get => (ChartAnnotationsProvider)GetValue(AnnotationsProviderProperty);
            set => SetValue(AnnotationsProviderProperty, value);
        }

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

    /// <summary>
    /// The chart's series: one a Source item, as its descriptor describes it (the item is the
    /// series' data context). A freezable, so that bindings on it see the chart's data context.
    /// </summary>
    public class ChartSeriesProvider : Freezable
    {
        public static readonly DependencyProperty SourceProperty =
            DependencyProperty.Register(nameof(Source), typeof(IEnumerable), typeof(ChartSeriesProvider));

        public IEnumerable Source
        {
            get => (IEnumerable)GetValue(SourceProperty);
            set => SetValue(SourceProperty, value);
        }

        public Collection<ChartSeriesDescriptor> SeriesDescriptors { get; } = new Collection<ChartSeriesDescriptor>();

        protected override Freezable CreateInstanceCore() => new ChartSeriesProvider();
    }

    /// <summary>How a series is made from a Source item: its points from ItemsSourcePath, styled by Style.</summary>
    public abstract class ChartSeriesDescriptor
    {
        public string ItemsSourcePath { get; set; }

        public Style Style { get; set; }
    }

    /// <summary>A series of points with a category (here the time) and a value.</summary>
    public class CategoricalSeriesDescriptor : ChartSeriesDescriptor
    {
        public string CategoryPath { get; set; }

        public string ValuePath { get; set; }
    }

    /// <summary>A series on the chart, against its vertical axis.</summary>
    public abstract class CartesianSeries : Control
    {
        public static readonly DependencyProperty VerticalAxisProperty =
            DependencyProperty.Register(nameof(VerticalAxis), typeof(CartesianAxis), typeof(CartesianSeries));

        public static readonly DependencyProperty RenderOptionsProperty =
            DependencyProperty.Register(nameof(RenderOptions), typeof(ChartRenderOptions), typeof(CartesianSeries));

        public CartesianAxis VerticalAxis
        {
            get => (CartesianAxis)GetValue(VerticalAxisProperty);
            set => SetValue(VerticalAxisProperty, value);
        }

        public ChartRenderOptions RenderOptions
        {
            get => (ChartRenderOptions)GetValue(RenderOptionsProperty);
            set => SetValue(RenderOptionsProperty, value);
        }
    }

    /// <summary>A series drawn as a line of the given stroke.</summary>
    public class LineSeries : CartesianSeries
    {
        public static readonly DependencyProperty StrokeProperty =
            DependencyProperty.Register(nameof(Stroke), typeof(Brush), typeof(LineSeries));

        public static readonly DependencyProperty StrokeThicknessProperty =
            DependencyProperty.Register(nameof(StrokeThickness), typeof(double), typeof(LineSeries), new PropertyMetadata(1.0));

        public Brush Stroke
        {
            get => (Brush)GetValue(StrokeProperty);
            set => SetValue(StrokeProperty, value);
        }

        public double StrokeThickness
        {
            get => (double)GetValue(StrokeThicknessProperty);
            set => SetValue(StrokeThicknessProperty, value);
        }
    }

    /// <summary>The chart's annotations: one a Source item, styled by the descriptor's Style.</summary>
    public class ChartAnnotationsProvider : Freezable
    {
        public static readonly DependencyProperty SourceProperty =
            DependencyProperty.Register(nameof(Source), typeof(IEnumerable), typeof(ChartAnnotationsProvider));

        public IEnumerable Source
        {
            get => (IEnumerable)GetValue(SourceProperty);
            set => SetValue(SourceProperty, value);
        }

        public Collection<ChartAnnotationDescriptor> AnnotationDescriptors { get; } = new Collection<ChartAnnotationDescriptor>();

        protected override Freezable CreateInstanceCore() => new ChartAnnotationsProvider();
    }

    public class ChartAnnotationDescriptor
    {
        public Style Style { get; set; }
    }

    /// <summary>A line across the chart at a value of an axis, with a label.</summary>
    public class CartesianGridLineAnnotation : Control
    {
        public static readonly DependencyProperty AxisProperty =
            DependencyProperty.Register(nameof(Axis), typeof(CartesianAxis), typeof(CartesianGridLineAnnotation));

        public static readonly DependencyProperty ValueProperty =
            DependencyProperty.Register(nameof(Value), typeof(object), typeof(CartesianGridLineAnnotation));

        public static readonly DependencyProperty LabelProperty =
            DependencyProperty.Register(nameof(Label), typeof(object), typeof(CartesianGridLineAnnotation));

        public static readonly DependencyProperty LabelDefinitionProperty =
            DependencyProperty.Register(nameof(LabelDefinition), typeof(ChartAnnotationLabelDefinition), typeof(CartesianGridLineAnnotation));

        public static readonly DependencyProperty StrokeProperty =
            DependencyProperty.Register(nameof(Stroke), typeof(Brush), typeof(CartesianGridLineAnnotation));

        public static readonly DependencyProperty StrokeThicknessProperty =
            DependencyProperty.Register(nameof(StrokeThickness), typeof(double), typeof(CartesianGridLineAnnotation), new PropertyMetadata(1.0));

        public static readonly DependencyProperty DashArrayProperty =
            DependencyProperty.Register(nameof(DashArray), typeof(DoubleCollection), typeof(CartesianGridLineAnnotation));

        public CartesianAxis Axis
        {
            get => (CartesianAxis)GetValue(AxisProperty);
            set => SetValue(AxisProperty, value);
        }

        public object Value
        {
            get => GetValue(ValueProperty);
            set => SetValue(ValueProperty, value);
        }

        public object Label
        {
            get => GetValue(LabelProperty);
            set => SetValue(LabelProperty, value);
        }

        public ChartAnnotationLabelDefinition LabelDefinition
        {
            get => (ChartAnnotationLabelDefinition)GetValue(LabelDefinitionProperty);
            set => SetValue(LabelDefinitionProperty, value);
        }

        public Brush Stroke
        {
            get => (Brush)GetValue(StrokeProperty);
            set => SetValue(StrokeProperty, value);
        }

        public double StrokeThickness
        {
            get => (double)GetValue(StrokeThicknessProperty);
            set => SetValue(StrokeThicknessProperty, value);
        }

        public DoubleCollection DashArray
        {
            get => (DoubleCollection)GetValue(DashArrayProperty);
            set => SetValue(DashArrayProperty, value);
        }
    }
}
