/*
 * Holds a graph's name, its optional data date range and the settings of its two y-axes, and moves
 * them to and from a Graph database record. Loading fills the axes from the first two AxisSettings
 * entries. It then forwards each axis's PropertyChanged events through this object's own event,
 * keeping the axis as the sender. BuildOutOptions queries channels and samples to fill the
 * location and data type choices offered on each axis.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using QuaveTix.Helpers;
using QuaveTix.ValueConverters;
using QuaveTix.ViewModels.DataTables;
using Database.Model;

namespace QuaveTix.ViewModels.Graphs;

public class GraphSettingsViewModel : INotifyPropertyChanged
{
    private DateTime? dataEndDate;
    private DateTime? dataStartDate;
    private string name;

    public DateTime? DataEndDate { get => dataEndDate;
        set => OnPropertyChanged(nameof(DataEndDate), ref dataEndDate, value);
    }

    public DateTime? DataStartDate { get => dataStartDate;
        set => OnPropertyChanged(nameof(DataStartDate), ref dataStartDate, value);
    }

    public string Name { get => name;
        set => OnPropertyChanged(nameof(Name), ref name, value);
    }

    public GraphAxisSettingsViewModel Y1Axis { get => y1Axis; 
        set => OnPropertyChanged(nameof(Y1Axis), ref y1Axis, value); 
    }

    public GraphAxisSettingsViewModel Y2Axis { get => y2Axis;
        set => OnPropertyChanged(nameof(Y2Axis), ref y2Axis, value);
    }

    public event PropertyChangedEventHandler? PropertyChanged;

    /// <summary>
    /// Y1Axis gets the particle channels and every distinct sample location. Y2Axis gets the other
    /// channels under friendly names, plus only those locations that have a sample value labelled
    /// with one of those channels.
    /// </summary>
    public void BuildOutOptions()
    {
        ObservableCollection<ColumnSelectionItem> dataTypesVisible;
        ObservableCollection<ColumnSelectionItem> dataTypesInvisible;
        ObservableCollection<ColumnSelectionItem> locationsVisible;
        ObservableCollection<ColumnSelectionItem> locationsInvisible;
        using (ConfigDbContext ctx2 = new())
        {
            IList<Channel> channels = DatabaseHelper.GetDistinctChannels();
            dataTypesVisible = new ObservableCollection<ColumnSelectionItem>(channels.Where(channel => channel.IsParticleChannel).Select(channel => new ColumnSelectionItem(channel)));
            dataTypesInvisible = new ObservableCollection<ColumnSelectionItem>(channels.Where(channel => !channel.IsParticleChannel).Select(channel => new ColumnSelectionItem { DisplayName = AnalogChannelNameToFriendlyName.Convert(channel.Label), SystemName = channel.Label }));
            // Labels of the non-particle channels, used below to pick out the sample values that
            // belong to them.
            List<string> environmentalStrings = dataTypesInvisible.Select(columnSelectionItem => columnSelectionItem.SystemName).ToList();

            // Locations
            locationsInvisible = new ObservableCollection<ColumnSelectionItem>(ctx2.Samples.Select(sample => sample.LocationName).Distinct().ToList().Where(i => i != null).OrderBy(i => i).Select(location => new ColumnSelectionItem(location)));
            // Same shape as the query above, where distinct names are fetched and then nulls are
            // dropped and the rest sorted in memory; here only samples with a value whose Label
            // matches a non-particle channel label count.
            locationsVisible = new ObservableCollection<ColumnSelectionItem>(ctx2.SampleValues.Where(sampleValue => environmentalStrings.Any(environmental => environmental == sampleValue.Label)).Select(sampleValue => sampleValue.Sample.LocationName).Distinct().ToList().Where(i => i != null).OrderBy(i => i).Select(location => new ColumnSelectionItem(location)));
        }
        // Assigned after the context is disposed, which works because ToList and the
        // ObservableCollection constructors have already built the collections.
        Y1Axis.Locations = locationsInvisible;
        Y2Axis.Locations = locationsVisible;
        Y1Axis.DataTypes = dataTypesVisible;
        Y2Axis.DataTypes = dataTypesInvisible;
    }

    /// <summary>
    /// Y1 is created as the particle axis and Y2 as the environmental axis; within this class the
    /// types are set only here.
    /// </summary>
    private GraphAxisSettingsViewModel y1Axis = new()
    {
        Type = GraphAxisSettingsViewModel.AxisType.Particle,
    };

    private GraphAxisSettingsViewModel y2Axis = new()
    {
        Type = GraphAxisSettingsViewModel.AxisType.Environmental,
    };

    public void LoadFromDataBaseObject(Graph settings)
    {
        Name = settings.Name;
        DataStartDate = settings.DataStartDate;
        DataEndDate = settings.DataEndDate;
        // Expects at least two axis entries, the first for Y1 and the second for Y2; fewer entries
        // cause an index error.
        Y1Axis.LoadFromDataBaseObject(settings.AxisSettings[0]);
        Y2Axis.LoadFromDataBaseObject(settings.AxisSettings[1]);
        // Subscribed after loading, so changes made while loading the axes are not forwarded.
        Y1Axis.PropertyChanged += (sender, args) => PropertyChanged?.Invoke(sender, args);
        Y2Axis.PropertyChanged += (sender, args) => PropertyChanged?.Invoke(sender, args);
    }

    public void SaveToDataBaseObject(Graph settings)
    {
        settings.Name = Name;
        settings.DataStartDate = DataStartDate;
        settings.DataEndDate = DataEndDate;
        // Replaces the record's axis list with two fresh entries in Y1, Y2 order, which is the
        // order LoadFromDataBaseObject reads.
        settings.AxisSettings = new List<GraphAxisSettings>
        {
            Y1Axis.SaveToDataBaseObject(),
            Y2Axis.SaveToDataBaseObject(),
        };
    }

    protected void RaisePropertyChanged(string propertyName) =>
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));

    protected void OnPropertyChanged(string propertyName, object? before, object? after) =>
        PropertyChangedNotificationInterceptor.Intercept(this, () => RaisePropertyChanged(propertyName), propertyName, before, after);

    private void OnPropertyChanged<T>(string propertyName, ref T field, T value)
    {
        if (EqualityComparer<T>.Default.Equals(field, value))
        {
            return;
        }

        var before = field;
        field = value;
        OnPropertyChanged(propertyName, before, field);
    }
}
