/*
 * Holds the bindable state of one reference line drawn on a Telerik cartesian chart: its axis,
 * value, label, colour, dash pattern and thickness. Update copies a
 * GraphControlLineSettingsViewModel row into it and turns the row's integer pattern and thickness
 * codes into a dash array and a width. StrokeThickness and DisplayName are computed from other
 * fields. The setters that feed them therefore capture the old computed values first and raise
 * change notices for them before their own. Every notice passes through
 * PropertyChangedNotificationInterceptor.Intercept with the old and new value and a callback that
 * raises PropertyChanged.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Media;
using QuaveTix.Views.Data.Graphs;
using Telerik.Windows.Controls.ChartView;

namespace QuaveTix.ViewModels.Graphs;

public class GraphControlLine : INotifyPropertyChanged
{
    private Telerik.Windows.Controls.ChartView.ChartAnnotationLabelDefinition labelDefinition;
    private CartesianAxis axis;
    private Color color;
    private bool selected;
    private double savedStrokeThickness;
    private double value;
    private bool isVisible = true;
    private string label = string.Empty;
    /// <summary>
    /// Starts as the same dash array that pattern code 0 produces in Update, so a new line reads as
    /// Solid in DisplayName.
    /// </summary>
    private DoubleCollection? pattern = new DoubleCollection { 1, 0 };

    public GraphControlLine()
    {
        // The label sits to the left of the line and is centred vertically on it; Update later
        // overwrites only its horizontal alignment.
        LabelDefinition =
            new Telerik.Windows.Controls.ChartView.ChartAnnotationLabelDefinition
            {
                Location = ChartAnnotationLabelLocation.Left,
                HorizontalAlignment = HorizontalAlignment.Left,
                VerticalAlignment = VerticalAlignment.Center,
            };
    }

    public event PropertyChangedEventHandler? PropertyChanged;

    public CartesianAxis Axis { get => axis; set => OnPropertyChanged(nameof(Axis), ref axis, value); }

    public bool IsVisible { get => isVisible; set => OnPropertyChanged(nameof(IsVisible), ref isVisible, value); }

    public string Label { get => label; set => OnPropertyChanged(nameof(Label), ref label, value); }

    public Telerik.Windows.Controls.ChartView.ChartAnnotationLabelDefinition LabelDefinition { get => labelDefinition;
        set => OnPropertyChanged(nameof(LabelDefinition), ref labelDefinition, value);
    }

    public DoubleCollection? Pattern { get => pattern;
        set
        {
            if (Equals(pattern, value))
            {
                return;
            }

            var oldDisplayName = DisplayName;
            var oldPattern = pattern;
            pattern = value;
            OnPropertyChanged(nameof(DisplayName), oldDisplayName, DisplayName);
            OnPropertyChanged(nameof(Pattern), oldPattern, pattern);
        }
    }

    public Color Color { get => color; set => OnPropertyChanged(nameof(Color), ref color, value); }

    public bool Selected { get => selected;
        set
        {
            if (selected == value)
            {
                return;
            }

            // While selected, the drawn width is GraphSeriesViewModel.DefaultSelectedThickness,
            // and SavedStrokeThickness keeps the chosen width to fall back to when deselected.
            var oldStrokeThickness = StrokeThickness;
            var oldSelected = selected;
            selected = value;
            OnPropertyChanged(nameof(StrokeThickness), oldStrokeThickness, StrokeThickness);
            OnPropertyChanged(nameof(Selected), oldSelected, selected);
        }
    }

    public double SavedStrokeThickness { get => savedStrokeThickness; set
        {
            if (savedStrokeThickness == value)
            {
                return;
            }

            // Changing the saved width alters the size word in DisplayName and, while unselected,
            // the effective StrokeThickness.
            var oldDisplayName = DisplayName;
            var oldStrokeThickness = StrokeThickness;
            var oldSavedStrokeThickness = savedStrokeThickness;
            savedStrokeThickness = value;
            OnPropertyChanged(nameof(DisplayName), oldDisplayName, DisplayName);
            OnPropertyChanged(nameof(StrokeThickness), oldStrokeThickness, StrokeThickness);
            OnPropertyChanged(nameof(SavedStrokeThickness), oldSavedStrokeThickness, savedStrokeThickness);
        }
    }
    public double StrokeThickness => Selected ? GraphSeriesViewModel.DefaultSelectedThickness : SavedStrokeThickness;

    public double Value { get => value;
        set
        {
            if (this.value == value)
            {
                return;
            }

            var oldDisplayName = DisplayName;
            var oldValue = this.value;
            this.value = value;
            OnPropertyChanged(nameof(DisplayName), oldDisplayName, DisplayName);
            OnPropertyChanged(nameof(Value), oldValue, this.value);
        }

    }

    public void Update(GraphControlLineSettingsViewModel row, CartesianAxis axis)
    {
        Axis = axis;
        // Pattern codes 0, 1 and 2 give the dash arrays {1,0}, {2,2} and {4,2}; any other code
        // leaves Pattern null.
        switch (row.Pattern)
        {
            case 0:
                Pattern = new DoubleCollection { 1, 0 };
                break;
            case 1:
                Pattern = new DoubleCollection { 2, 2 };
                break;
            case 2:
                Pattern = new DoubleCollection { 4, 2 };
                break;
            default:
                Pattern = null;
                break;
        }

        // Thickness codes 0, 1 and 2 become widths 1, 2 and 3, and any other code falls back to 1;
        // for example, code 5 gives width 1 and the Thin label.
        switch (row.StrokeThickness)
        {
            case 0:
                SavedStrokeThickness = 1;
                break;
            case 1:
                SavedStrokeThickness = 2;
                break;
            case 2:
                SavedStrokeThickness = 3;
                break;
            default:
                SavedStrokeThickness = 1;
                break;
        }
        
        // Writes into the existing label definition object directly, so no LabelDefinition change
        // notice is raised.
        labelDefinition.HorizontalAlignment = axis.HorizontalAlignment;
        Value = row.Value; Label = row.Label; Color = row.Color;
    }
    /// <summary>
    /// Formats "value: size: shape" from resources found through Application.Current. Width 1 is
    /// Thin, 2 is Normal and anything else is Bold. A dash array starting with 1 is Solid, one
    /// starting with 2 is Dot, and anything else, including a null Pattern, is Dash. For example,
    /// Value 5 with width 2 and {2,2} gives "5: " followed by the Normal and Dot texts. A missing
    /// key makes TryFindResource return null, which formats as empty text.
    /// </summary>
    public string DisplayName => string.Format("{0}: {1}: {2}", Value, Application.Current.TryFindResource(SavedStrokeThickness == 1 ? "Label_Graph_Line_Size_Thin" : SavedStrokeThickness == 2 ? "Label_Graph_Line_Size_Normal" : "Label_Graph_Line_Size_Bold"), Application.Current.TryFindResource(Pattern?[0] == 1 ? "Label_Graph_Line_Shape_Solid" : Pattern?[0] == 2 ? "Label_Graph_Line_Shape_Dot" : "Label_Graph_Line_Shape_Dash"));

    protected void RaisePropertyChanged(string propertyName) =>
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));

    protected void OnPropertyChanged(string propertyName, object? before, object? after) =>
        PropertyChangedNotificationInterceptor.Intercept(this, () => RaisePropertyChanged(propertyName), propertyName, before, after);

    private void OnPropertyChanged<T>(string propertyName, ref T field, T value)
    {
        // Equal values return early, so neither the interceptor nor PropertyChanged is reached.
        if (EqualityComparer<T>.Default.Equals(field, value))
        {
            return;
        }

        var before = field;
        field = value;
        OnPropertyChanged(propertyName, before, field);
    }
}
