/*
 * Holds the editable settings of one chart reference line and converts them to and from a
 * Database.Model.GraphControlLine record. Pattern and StrokeThickness are integer codes that
 * GraphControlLine.Update later turns into a dash array and a width. Color is held as a WPF Color
 * but stored as text.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Media;
using Database.Model;

namespace QuaveTix.ViewModels.Graphs;

public class GraphControlLineSettingsViewModel : INotifyPropertyChanged
{
    private Color color;
    private string label;
    private int pattern;
    private int strokeThickness;
    private double value;

    public event PropertyChangedEventHandler? PropertyChanged;

    public Color Color { get => color;
        set => OnPropertyChanged(nameof(Color), ref color, value);
    }

    public string Label { get => label;
        set => OnPropertyChanged(nameof(Label), ref label, value);
    }

    public int Pattern { get => pattern;
        set => OnPropertyChanged(nameof(Pattern), ref pattern, value);
    }

    public int StrokeThickness { get => strokeThickness;
        set => OnPropertyChanged(nameof(StrokeThickness), ref strokeThickness, value);
    }

    public double Value { get => value;
        set => OnPropertyChanged(nameof(Value), ref this.value, value);
    }

    public void LoadFromDataBaseObject(Database.Model.GraphControlLine settings)
    {
        Label = settings.Label; Pattern = settings.Pattern; StrokeThickness = settings.StrokeThickness;
        // If the stored colour text cannot be parsed or cast, for example an unrecognised colour
        // name, the colour falls back to black.
        try
        {
            Color = (Color)ColorConverter.ConvertFromString(settings.Color);
        }
        catch
        {
            Color = Colors.Black;
        }

        // A missing stored value loads as 0.
        Value = settings.Value.GetValueOrDefault();
    }

    /// <summary>
    /// Builds a new record rather than updating an existing one; Color.ToString() writes a hex
    /// string that LoadFromDataBaseObject can parse back.
    /// </summary>
    public Database.Model.GraphControlLine SaveToDataBaseObject() => new()
    {
        Label = Label,
        Pattern = Pattern,
        StrokeThickness = StrokeThickness,
        Color = Color.ToString(),
        Value = Value,
    };

    protected void RaisePropertyChanged(string propertyName) =>
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));

    protected void OnPropertyChanged(string propertyName, object? before, object? after) =>
        PropertyChangedNotificationInterceptor.Intercept(this, () => RaisePropertyChanged(propertyName), propertyName, before, after);

    private void OnPropertyChanged<T>(string propertyName, ref T field, T value)
    {
        // No notice is raised when the new value equals the current one.
        if (EqualityComparer<T>.Default.Equals(field, value))
        {
            return;
        }

        var before = field;
        field = value;
        OnPropertyChanged(propertyName, before, field);
    }
}
