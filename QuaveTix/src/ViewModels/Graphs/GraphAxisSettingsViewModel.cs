/*
 * Holds the editable settings of one graph axis: the normalization unit, the axis scale, up to ten
 * data series (each a location, a data type and a colour) and up to five control lines.
 * LoadFromDataBaseObject fills it from a GraphAxisSettings record and SaveToDataBaseObject builds
 * a new record from it. The commands add or remove series and control lines from the current
 * selections. Every property change goes through PropertyChangedNotificationInterceptor.Intercept
 * with its old and new values. Changes in child series and control lines are re-raised on this
 * object's PropertyChanged. Collection changes of AddedDataRows and ControlLines are forwarded
 * only once LoadFromDataBaseObject has run.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using QuaveTix.Controls;
using QuaveTix.Helpers;
using QuaveTix.ValueConverters;
using QuaveTix.ViewModels.DataTables;
using QuaveTix.Views.Data.Graphs;
using Database.Model;
using ColorConverter = System.Windows.Media.ColorConverter;

namespace QuaveTix.ViewModels.Graphs
{
    public class GraphAxisSettingsViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// Stored as an int by SaveToDataBaseObject and cast back on load, so the implicit values
        /// Particle = 0 and Environmental = 1 are what the database holds. The axis type also
        /// chooses the colour palette in GetUnusedColor.
        /// </summary>
        public enum AxisType
        {
            Particle,
            Environmental
        }

        /// <summary>
        /// One plotted series on the axis. It round-trips through GraphAxisSeries, storing the data
        /// type's SystemName, the colour as a string and the location.
        /// </summary>
        public class GraphSeriesSettingsViewModel : INotifyPropertyChanged
        {
            private Color _color;
            private ColumnSelectionItem _dataType;
            private string _location;

            public Color Color
            {
                get => this._color;
                set
                {
                    if (Color.Equals(this._color, value))
                        return;

                    // The arguments are evaluated left to right, so the old field value is read as
                    // "before" before the assignment stores the new one. The field is therefore
                    // already updated when the interceptor receives both values. The other setters
                    // in this file use the same pattern.
                    this.OnPropertyChanged(nameof(Color), this._color, this._color = value);
                }
            }

            public ColumnSelectionItem DataType
            {
                get => this._dataType;
                set
                {
                    if (object.Equals(this._dataType, value))
                        return;

                    this.OnPropertyChanged(nameof(DataType), this._dataType, this._dataType = value);
                }
            }

            public string Location
            {
                get => this._location;
                set
                {
                    if (string.Equals(this._location, value, StringComparison.Ordinal))
                        return;

                    this.OnPropertyChanged(nameof(Location), this._location, this._location = value);
                }
            }

            /// <summary>
            /// Orders series by Location using the current culture, then by data type SystemName
            /// using the invariant culture. For example, A/0.3 against A/0.5 has equal locations
            /// and "0.3" &lt; "0.5", so the result is negative. Both arguments need a non-null
            /// DataType once the locations tie.
            /// </summary>
            public static int Compare(GraphSeriesSettingsViewModel a, GraphSeriesSettingsViewModel b)
            {
                int result = string.Compare(a.Location, b.Location, StringComparison.CurrentCulture);

                if (result != 0)
                    return result;

                return string.Compare(a.DataType.SystemName, b.DataType.SystemName, StringComparison.InvariantCulture);
            }

            public void LoadFromDataBaseObject(GraphAxisSeries series)
            {
                // A stored data type that parses as an invariant-culture number is treated as a
                // particle size and shown with one to four decimals: "1" becomes "1.0 μm" and
                // "0.25" becomes "0.25 μm". Any other name is shown through
                // AnalogChannelNameToFriendlyName.
                DataType = new ColumnSelectionItem()
                {
                    SystemName = series.DataType,
                    DisplayName = double.TryParse(series.DataType, NumberStyles.Any, CultureInfo.InvariantCulture, out double size) ? string.Format("{0:0.0###} μm", size) : AnalogChannelNameToFriendlyName.Convert(series.DataType)
                };
                // SaveToDataBaseObject writes Color.ToString(), a hex string such as "#FF0000FF",
                // which ColorConverter parses back here.
                Color = (Color)ColorConverter.ConvertFromString(series.Color);
                Location = series.Location;
            }

            public override string ToString()
            {
                // With a null DataType the result ends in "Location - " with nothing after it.
                return Location + " - " + this.DataType?.DisplayName;
            }

            /// <summary>
            /// Requires DataType to be set, because its SystemName is written out.
            /// </summary>
            public GraphAxisSeries SaveToDataBaseObject()
            {
                return new GraphAxisSeries
                {
                    DataType = DataType.SystemName,
                    Color = Color.ToString(),
                    Location = Location
                };
            }

            public event PropertyChangedEventHandler? PropertyChanged;

            protected void OnPropertyChanged(string propertyName)
            {
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
            }

            protected void OnPropertyChanged(string propertyName, object before, object after)
            {
                // Passes the property name and the old and new values to the interceptor, and
                // hands over the actual raise of PropertyChanged as a callback.
                PropertyChangedNotificationInterceptor.Intercept(this, () => OnPropertyChanged(propertyName), propertyName, before, after);
            }
        }

        /// <summary>
        /// One choice in a control-line shape or size list: a numeric index with a localized label.
        /// </summary>
        public class ControlLineOption
        {
            public string DisplayName { get; internal set; }
            public int Index { get; internal set; }
        }

        /// <summary>
        /// Each read builds a new RelayCommand. Raising a change for AddCommand therefore makes a
        /// binding fetch a fresh command, and CanAdd is checked against the current state.
        /// </summary>
        public ICommand AddCommand => new RelayCommand(AddItem, CanAdd);

        public ICommand AddControlLineCommand => new RelayCommand(AddControlLine, CanAddControlLine);

        /// <summary>
        /// Ten particle colours, matching the ten-row limit in AddItem. GetUnusedColor hands out
        /// the first one that no row uses yet.
        /// </summary>
        private readonly Color[] defaultColorsParticles =
        {
            Color.FromRgb(0,0,0),
            Color.FromRgb(0, 0, 255),
            Color.FromRgb(0, 128, 021),
            Color.FromRgb(119, 0, 179),
            Color.FromRgb(255, 25, 179),
            Color.FromRgb(128, 0, 85),
            Color.FromRgb(0, 106, 128),
            Color.FromRgb(153, 101, 021),
            Color.FromRgb(230, 0, 115),
            Color.FromRgb(0, 204, 0)
        };

        /// <summary>
        /// Only nine environmental colours. Once all nine are in use, GetUnusedColor falls back to
        /// BlueViolet.
        /// </summary>
        private readonly Color[] defaultColorsEnvironmentals =
        {
            Color.FromRgb(0,128,255),
            Color.FromRgb(128,128,128),
            Color.FromRgb(0,255,255),
            Color.FromRgb(204,102,255),
            Color.FromRgb(127,153,0),
            Color.FromRgb(255,102,153),
            Color.FromRgb(161,122,116),
            Color.FromRgb(153,255,170),
            Color.FromRgb(221,153,255)
        };

        public ObservableCollection<GraphSeriesSettingsViewModel> AddedDataRows { get; } = new ObservableCollection<GraphSeriesSettingsViewModel>();

        public ObservableCollection<GraphControlLineSettingsViewModel> ControlLines { get; } = new ObservableCollection<GraphControlLineSettingsViewModel>();

        public ControlLineOption[] ControlLineOptionShapes => new ControlLineOption[]
        {
            new ()
            {
                // Indices 0, 1 and 2 mean solid, dot and dash. Labels are looked up in the
                // application resources on every read, because the array is rebuilt on each
                // access.
                Index = 0,
                DisplayName = (string)Application.Current.TryFindResource("Label_Graph_Line_Shape_Solid")
            },
            new ()
            {
                Index = 1,
                DisplayName = (string)Application.Current.TryFindResource("Label_Graph_Line_Shape_Dot")
            },
            new ()
            {
                Index = 2,
                DisplayName = (string)Application.Current.TryFindResource("Label_Graph_Line_Shape_Dash")
            }
        };

        public ControlLineOption[] ControlLineOptionSizes => new ControlLineOption[]
        {
            new ()
            {
                // Indices 0, 1 and 2 mean thin, normal and bold, built the same way as the shape
                // list.
                Index = 0,
                DisplayName = (string)Application.Current.TryFindResource("Label_Graph_Line_Size_Thin")
            },
            new ()
            {
                Index = 1,
                DisplayName = (string)Application.Current.TryFindResource("Label_Graph_Line_Size_Normal")
            },
            new ()
            {
                Index = 2,
                DisplayName = (string)Application.Current.TryFindResource("Label_Graph_Line_Size_Bold")
            }
        };

        private ObservableCollection<ColumnSelectionItem>? _dataTypes;
        public ObservableCollection<ColumnSelectionItem>? DataTypes
        {
            get => this._dataTypes;
            set
            {
                if (object.Equals(this._dataTypes, value))
                    return;

                this.OnPropertyChanged(nameof(DataTypes), _dataTypes, _dataTypes = value);
            }
        }

        /// <summary>
        /// A manual axis maximum. Load turns a stored null into 0, and save always writes the
        /// value, even when UseAutoScale is on.
        /// </summary>
        private double _linearMax;
        public double LinearMax
        {
            get => this._linearMax;

            set
            {
                if (this._linearMax == value)
                    return;

                this.OnPropertyChanged(nameof(LinearMax), _linearMax, _linearMax = value);
            }
        }

        private double _linearMin;
        public double LinearMin
        {
            get => this._linearMin;

            set
            {
                if (this._linearMin == value)
                    return;

                this.OnPropertyChanged(nameof(LinearMin), _linearMin, _linearMin = value);
            }
        }

        private ObservableCollection<ColumnSelectionItem>? _locations;
        public ObservableCollection<ColumnSelectionItem>? Locations
        {
            get => this._locations;
            set
            {
                if (object.Equals(this._locations, value))
                    return;

                this.OnPropertyChanged(nameof(Locations), _locations, _locations = value);
            }
        }

        private bool _norm;
        public bool Norm
        {
            get => this._norm;
            set
            {
                if (this._norm == value)
                    return;

                // PrettyString and QueryString both depend on Norm. Their values are read before
                // the field changes so the interceptor gets their true old and new values. Norm
                // itself is notified last.
                var beforeValue = _norm;
                var before = PrettyString;
                var beforeQueryString = QueryString;

                _norm = value;
                this.OnPropertyChanged(nameof(PrettyString), before, PrettyString);
                this.OnPropertyChanged(nameof(QueryString), beforeQueryString, QueryString);

                OnPropertyChanged(nameof(Norm), beforeValue, value);
            }
        }

        /// <summary>
        /// Unlike the other unit flags, this setter notifies no derived strings. Feet cubed is the
        /// fallback whenever Norm is set, and neither PrettyString nor QueryString reads this flag.
        /// </summary>
        private bool _normFeetCubed;
        public bool NormFeetCubed
        {
            get => this._normFeetCubed;
            set
            {
                if (this._normFeetCubed == value)
                    return;

                this.OnPropertyChanged(nameof(NormFeetCubed), _normFeetCubed, _normFeetCubed = value);
            }
        }

        private bool _normLiters;
        public bool NormLiters
        {
            get => this._normLiters;
            set
            {
                if (this._normLiters == value)
                    return;

                // Same before/after capture as Norm, because NormLiters takes priority in both
                // derived strings.
                var beforeValue = _normLiters;
                var before = PrettyString;
                var beforeQueryString = QueryString;

                _normLiters = value;
                this.OnPropertyChanged(nameof(PrettyString), before, PrettyString);
                this.OnPropertyChanged(nameof(QueryString), beforeQueryString, QueryString);

                OnPropertyChanged(nameof(NormLiters), beforeValue, value);
            }
        }

        private bool _normMeterCubed;
        public bool NormMeterCubed
        {
            get => this._normMeterCubed;
            set
            {
                if (this._normMeterCubed == value)
                    return;

                var beforeValue = _normMeterCubed;
                var before = PrettyString;
                var beforeQueryString = QueryString;

                _normMeterCubed = value;
                this.OnPropertyChanged(nameof(PrettyString), before, PrettyString);
                this.OnPropertyChanged(nameof(QueryString), beforeQueryString, QueryString);

                OnPropertyChanged(nameof(NormMeterCubed), beforeValue, value);
            }
        }

        private bool _normMilliliters;
        public bool NormMilliliters
        {
            get => this._normMilliliters;
            set
            {
                if (this._normMilliliters == value)
                    return;

                var beforeValue = _normMilliliters;
                var before = PrettyString;
                var beforeQueryString = QueryString;

                _normMilliliters = value;
                this.OnPropertyChanged(nameof(PrettyString), before, PrettyString);
                this.OnPropertyChanged(nameof(QueryString), beforeQueryString, QueryString);

                OnPropertyChanged(nameof(NormMilliliters), beforeValue, value);
            }
        }

        public ICommand RemoveControlLineCommand => new RelayCommand(RemoveControlLine, CanRemoveControlLine);

        public ICommand RemoveSeriesCommand => new RelayCommand(RemoveSeries, CanRemoveSeries);

        private ObservableCollection<object>? _selectedControlLines;
        public ObservableCollection<object>? SelectedControlLines
        {
            get => this._selectedControlLines;
            set
            {
                if (object.Equals(this._selectedControlLines, value))
                    return;

                // Replacing the selection collection re-raises RemoveControlLineCommand so
                // CanRemoveControlLine is evaluated again. Changes inside the same collection do
                // not trigger this.
                var before = _selectedControlLines;
                var beforeCommand = RemoveControlLineCommand;

                _selectedControlLines = value;
                this.OnPropertyChanged(nameof(RemoveControlLineCommand), beforeCommand, RemoveControlLineCommand);
                this.OnPropertyChanged(nameof(SelectedControlLines), before, value);
            }
        }

        /// <summary>
        /// A fixed collection. RemoveSeries adds to it to move the selection to a neighbouring row.
        /// </summary>
        public ObservableCollection<object> SelectedDataRows { get; } = new ObservableCollection<object>();

        private ColumnSelectionItem? _selectedDataType;
        public ColumnSelectionItem? SelectedDataType
        {
            get => this._selectedDataType;

            set
            {
                if (object.Equals(this._selectedDataType, value))
                    return;

                // Changing the chosen data type re-raises AddCommand, because CanAdd depends on
                // it.
                var before = _selectedDataType;
                var beforeCommand = AddCommand;

                _selectedDataType = value;
                this.OnPropertyChanged(nameof(AddCommand), beforeCommand, AddCommand);
                this.OnPropertyChanged(nameof(SelectedDataType), before, value);
            }
        }

        private ColumnSelectionItem? _selectedLocation;
        public ColumnSelectionItem? SelectedLocation
        {
            get => this._selectedLocation;

            set
            {
                if (object.Equals(this._selectedLocation, value))
                    return;

                var before = _selectedLocation;
                var beforeCommand = AddCommand;

                _selectedLocation = value;
                this.OnPropertyChanged(nameof(AddCommand), beforeCommand, AddCommand);
                this.OnPropertyChanged(nameof(SelectedLocation), before, value);
            }
        }

        private AxisType _type;
        public AxisType Type
        {
            get => this._type;
            set
            {
                if (this._type == value)
                    return;

                // Re-raises AddCommand along with the type. The type also decides which palette
                // new series draw from.
                var before = _type;
                var beforeCommand = AddCommand;

                _type = value;
                this.OnPropertyChanged(nameof(AddCommand), beforeCommand, AddCommand);
                this.OnPropertyChanged(nameof(Type), before, value);
            }
        }

        private bool _useAutoScale = true;
        public bool UseAutoScale
        {
            get => this._useAutoScale;
            set
            {
                if (this._useAutoScale == value)
                    return;

                this.OnPropertyChanged(nameof(UseAutoScale), _useAutoScale, _useAutoScale = value);
            }
        }

        private bool _useLinearAxis = true;
        public bool UseLinearAxis
        {
            get => this._useLinearAxis;
            set
            {
                if (this._useLinearAxis == value)
                    return;

                this.OnPropertyChanged(nameof(UseLinearAxis), _useLinearAxis, _useLinearAxis = value);
            }
        }

        public event PropertyChangedEventHandler? PropertyChanged;

        public void LoadFromDataBaseObject(GraphAxisSettings graphAxisSetting)
        {
            // Setting values through the properties routes every loaded value through the
            // interceptor, like a user edit.
            Type = (AxisType)graphAxisSetting.Type;
            Norm = graphAxisSetting.Norm;
            NormFeetCubed = graphAxisSetting.NormFeetCubed;
            NormMeterCubed = graphAxisSetting.NormMeterCubed;
            NormLiters = graphAxisSetting.NormLiters;
            NormMilliliters = graphAxisSetting.NormMilliliters;
            UseLinearAxis = graphAxisSetting.AxisScale.UseLinearAxis;
            UseAutoScale = graphAxisSetting.AxisScale.UseAutoScale;
            // A missing stored minimum or maximum becomes 0.
            LinearMin = graphAxisSetting.AxisScale.Min ?? 0;
            LinearMax = graphAxisSetting.AxisScale.Max ?? 0;

            // Stored series are added in their saved order; the sorted insertion of AddItem is not
            // applied here.
            foreach (var series in graphAxisSetting.Series)
            {
                var param = new GraphSeriesSettingsViewModel();
                param.LoadFromDataBaseObject(series);
                this.AddedDataRows.Add(param);
                // Child changes are forwarded with the child as sender, not this object.
                param.PropertyChanged += (sender, args) => PropertyChanged?.Invoke(sender, args);
            }

            // Attached after the loop, so adding the loaded rows raises no AddedDataRows
            // notification. Later adds and removes do raise one.
            AddedDataRows.CollectionChanged += ((sender, args) => PropertyChanged?.Invoke(sender, new PropertyChangedEventArgs(nameof(AddedDataRows))));

            foreach (var controlLine in graphAxisSetting.ControlLines)
            {
                var param = new GraphControlLineSettingsViewModel();
                param.LoadFromDataBaseObject(controlLine);
                this.ControlLines.Add(param);
                param.PropertyChanged += (sender, args) => PropertyChanged?.Invoke(sender, args);
            }

            ControlLines.CollectionChanged += ((sender, args) => PropertyChanged?.Invoke(sender, new PropertyChangedEventArgs(nameof(ControlLines))));
        }

        public GraphAxisSettings SaveToDataBaseObject()
        {
            // Builds a new record each call, with fresh Series and ControlLines lists filled from
            // the current rows.
            var graphAxisSetting = new GraphAxisSettings
            {
                Type = (int)Type,
                Norm = Norm,
                NormFeetCubed = NormFeetCubed,
                NormMeterCubed = NormMeterCubed,
                NormLiters = NormLiters,
                NormMilliliters = NormMilliliters,
                AxisScale = new GraphAxisScale
                {
                    UseLinearAxis = UseLinearAxis,
                    UseAutoScale = UseAutoScale,
                    Min = LinearMin,
                    Max = LinearMax
                },
                Series = new List<GraphAxisSeries>(),
                ControlLines = new List<Database.Model.GraphControlLine>()
            };

            foreach (var item in AddedDataRows)
            {
                graphAxisSetting.Series.Add(item.SaveToDataBaseObject());
            }

            foreach (var controlLine in ControlLines)
            {
                graphAxisSetting.ControlLines.Add(controlLine.SaveToDataBaseObject());
            }

            return graphAxisSetting;
        }

        public string PrettyString
        {
            get
            {
                // Checks units in a fixed priority: liters, then milliliters, then cubic meters,
                // and otherwise cubic feet. For example, Norm with both NormLiters and
                // NormMeterCubed set gives the liters label. With Norm off, the raw label is shown
                // whatever the unit flags are.
                return (Norm && NormLiters) ? (string)Application.Current.TryFindResource("Label_Unit_Liters") : (Norm && NormMilliliters) ? (string)Application.Current.TryFindResource("Label_Unit_Milliliters") : (Norm && NormMeterCubed) ? (string)Application.Current.TryFindResource("Label_Unit_MeterCubed") : Norm ? (string)Application.Current.TryFindResource("Label_Unit_FeetCubed") : (string)Application.Current.TryFindResource("Label_Raw");
            }
        }

        /// <summary>
        /// Uses the same priority as PrettyString. For example, Norm on with no unit flag set gives
        /// "DataNormalizedFT3".
        /// </summary>
        public string QueryString =>
            (Norm && NormLiters) ? "DataNormalizedL" :
            (Norm && NormMilliliters) ? "DataNormalizedML" :
            (Norm && NormMeterCubed) ? "DataNormalizedM3" : 
            Norm ? "DataNormalizedFT3" : "Data";

        private void AddControlLine()
        {
            // Five control lines at most. Reaching the limit shows a message with 5 formatted into
            // it and adds nothing.
            if (ControlLines.Count >= 5)
            {
                TelerikRadWindowExt.ShowConfirmationDialogOverlay(new ConfirmationDialog()
                {
                    MessageText = string.Format((string)Application.Current.TryFindResource("Message_Error_Max_Control_Lines"), 5)
                }, null, false);

                return;
            }

            // A new line starts at value 0 in red. It is wired for forwarding before being added.
            var newControlLine = new GraphControlLineSettingsViewModel()
            {
                Value = 0,
                Color = Colors.Red
            };

            newControlLine.PropertyChanged += (sender, args) => PropertyChanged?.Invoke(sender, args);
            ControlLines.Add(newControlLine);
        }

        private void AddItem()
        {
            // Ten series at most, the same size as the particle palette.
            if (AddedDataRows.Count >= 10)
            {
                TelerikRadWindowExt.ShowConfirmationDialogOverlay(new ConfirmationDialog()
                {
                    MessageText = string.Format((string)Application.Current.TryFindResource("Message_Error_Max_Data_Lines"), 10)
                }, null, false);

                return;
            }

            // Relies on CanAdd having ensured both selections are set. The row stores the
            // location's DisplayName.
            var param = new GraphSeriesSettingsViewModel
            {
                Color = GetUnusedColor(),
                Location = SelectedLocation.DisplayName,
                DataType = SelectedDataType
            };

            // Clearing the data type re-raises AddCommand, so another data type must be picked
            // before the next add.
            SelectedDataType = null;

            param.PropertyChanged += (sender, args) => PropertyChanged?.Invoke(sender, args);

            // Keeps rows sorted by inserting before the first row that compares greater. For
            // example, with rows [A/0.3, B/0.5], adding A/0.5 compares negative against A/0.3 and
            // returns 1 against B/0.5, so it goes in at index 1.
            for (int i = 0; i < AddedDataRows.Count; i++)
            {
                if (GraphSeriesSettingsViewModel.Compare(AddedDataRows[i], param) == 1)
                {
                    AddedDataRows.Insert(i, param);
                    return;
                }
            }

            AddedDataRows.Add(param);
        }

        private bool CanAdd()
        {
            // A row counts as a duplicate when its Location is contained in the selected
            // location's SystemName and its data type SystemName matches exactly.
            return SelectedLocation != null && SelectedDataType != null && AddedDataRows.FirstOrDefault(x => (SelectedLocation.SystemName.Contains(x.Location)) && (SelectedDataType.SystemName == x.DataType.SystemName)) == null;
        }

        private bool CanAddControlLine()
        {
            // Always enabled; the five-line limit is enforced inside AddControlLine with a message
            // instead.
            return true;
        }

        private bool CanRemoveControlLine()
        {
            return SelectedControlLines != null;
        }

        private bool CanRemoveSeries()
        {
            // Enabled whenever at least one series row is selected.
            return this.SelectedDataRows?.Any() == true;
        }

        private Color GetUnusedColor()
        {
            // The first palette colour with no exactly equal row colour (alpha included) wins.
            // Rows the user recoloured free their palette entry.
            var availColors = Type == AxisType.Particle ? defaultColorsParticles : defaultColorsEnvironmentals;
            for (int i = 0; i < availColors.Length; i++)
            {
                var defaultColor = availColors[i];
                if (AddedDataRows.FirstOrDefault(x => x.Color == defaultColor) == null)
                {
                    return defaultColor;
                }
            }

            return Colors.BlueViolet;
        }

        private void RemoveControlLine()
        {
            // Iterates over a copy, so the loop does not depend on SelectedControlLines staying
            // unchanged while rows are removed.
            foreach (var control in SelectedControlLines.ToList())
            {
                ControlLines.Remove((GraphControlLineSettingsViewModel)control);
            }
        }

        private void RemoveSeries()
        {
            // index ends as the former position of the last selected row processed. After removal
            // it is clamped to the new last index, and the row now at that position is selected.
            // For example, with [a,b,c,d], removing b selects c, and removing d gives index 3,
            // clamped to 2, which selects c.
            int index = 0;
            foreach (var sizeRow in SelectedDataRows.ToList())
            {
                index = AddedDataRows.IndexOf((GraphSeriesSettingsViewModel) sizeRow);
                AddedDataRows.Remove((GraphSeriesSettingsViewModel) sizeRow);
            }

            if (AddedDataRows.Any())
            {
                while (index >= AddedDataRows.Count) index--;

                SelectedDataRows.Add(AddedDataRows[index]);
            }
        }

        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        protected void OnPropertyChanged(string propertyName, object before, object after)
        {
            PropertyChangedNotificationInterceptor.Intercept(this, () => OnPropertyChanged(propertyName), propertyName, before, after);
        }
    }
}
