/*
 * Backs a chart view by turning graph settings into two Telerik Cartesian axes, control lines and
 * data series read from the database, and exposing them as bindable collections for the left and
 * right axes. Settings are loaded from and saved to a database Graph object through the settings
 * view model. The Apply command rebuilds the axes, then the control lines, then queries samples
 * for each configured row in order. For each new series it computes min, max and average and adds
 * the series to LeftData or RightData. A tempData cache keyed on location and data type stops one
 * row from producing two series in a single pass. Each property setter raises change notification
 * through an interceptor that receives the old and new values.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data.Common;
using System.Globalization;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using QuaveTix.Helpers;
using QuaveTix.ViewModels;
using QuaveTix.ViewModels.Graphs;
using Database.Model;
using Microsoft.EntityFrameworkCore;
using Telerik.Windows.Controls.ChartView;
using GraphControlLine = QuaveTix.ViewModels.Graphs.GraphControlLine;

namespace QuaveTix.Views.Data.Graphs
{
    public class GraphsViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// Chosen once in the constructor and handed to every series this class creates, so all
        /// series render the same way.
        /// </summary>
        readonly ChartRenderOptions chartRenderOptions;
        ObservableCollection<GraphSeriesViewModel> data;
        DateTime? dataEndDate;
        DateTime? dataStartDate;
        GraphSettingsViewModel settings;
        CartesianAxis leftAxis;
        CartesianAxis rightAxis;
        private string leftQueryString;

        public GraphsViewModel()
        {
            ControlLines = new ObservableCollection<GraphControlLine>();
            LeftData = new ObservableCollection<GraphSeriesViewModel>();
            RightData = new ObservableCollection<GraphSeriesViewModel>();
            settings = new GraphSettingsViewModel();

            // Direct2D is used only when a hardware device is reported. Otherwise bitmap rendering
            // is the fallback. Both use batch mode for default visuals.
            chartRenderOptions = Direct2DRenderOptions.IsHardwareDeviceAvailable() ? (ChartRenderOptions)new Direct2DRenderOptions
            {
                AntialiasMode = SharpDX.Direct2D1.AntialiasMode.PerPrimitive,
                DefaultVisualsRenderMode = DefaultVisualsRenderMode.Batch
            } : new BitmapRenderOptions
            {
                DefaultVisualsRenderMode = DefaultVisualsRenderMode.Batch
            };
        }

        public void LoadFromDataBaseObject(Database.Model.Graph graph)
        {
            // Only the settings view model is loaded. Axes and series stay as they are until Apply
            // runs again.
            Settings.LoadFromDataBaseObject(graph);
        }

        public void SaveToDataBaseObject(Database.Model.Graph graph)
        {
            Settings.SaveToDataBaseObject(graph);
        }

        /// <summary>
        /// A new RelayCommand is built on each read of the property. CanApply always returns true,
        /// so the command is never disabled.
        /// </summary>
        public ICommand Apply => new RelayCommand(ApplyCommand, CanApply);

        public ObservableCollection<GraphControlLine> ControlLines { get; }

        public ObservableCollection<GraphSeriesViewModel> Data
        {
            get => data;
            set
            {
                // Skipping equal values means bindings are not refreshed when the same collection
                // is assigned again.
                if (Equals(data, value))
                {
                    return;
                }

                // Old and new values are read through the getter and passed on, so the interceptor
                // sees both sides of the change.
                var before = Data;
                data = value;
                var after = Data;

                OnPropertyChanged(nameof(Data), before, after);
            }
        }

        public ObservableCollection<GraphSeriesViewModel> LeftData { get; }

        public ObservableCollection<GraphSeriesViewModel> RightData { get; }

        public DateTime? DataEndDate
        {
            get => dataEndDate;
            set
            {
                // Nullable comparison: null equals null, so clearing an already empty date raises
                // nothing.
                if (dataEndDate == value)
                {
                    return;
                }

                var before = DataEndDate;
                dataEndDate = value;
                var after = DataEndDate;

                OnPropertyChanged(nameof(DataEndDate), before, after);
            }
        }

        public DateTime? DataStartDate
        {
            get => dataStartDate;
            set
            {
                if (dataStartDate == value)
                {
                    return;
                }

                var before = DataStartDate;
                dataStartDate = value;
                var after = DataStartDate;

                OnPropertyChanged(nameof(DataStartDate), before, after);
            }
        }

        public GraphSettingsViewModel Settings
        {
            get => settings;
            set
            {
                if (Equals(settings, value))
                {
                    return;
                }

                var before = Settings;
                settings = value;
                var after = Settings;

                OnPropertyChanged(nameof(Settings), before, after);
            }
        }

        /// <summary>
        /// Private, but it still raises PropertyChanged. UpdateAxis always assigns a fresh axis
        /// object, so the Equals check does not suppress that notification.
        /// </summary>
        CartesianAxis LeftAxis
        {
            get => leftAxis;
            set
            {
                if (Equals(leftAxis, value))
                {
                    return;
                }

                var before = LeftAxis;
                leftAxis = value;
                var after = LeftAxis;

                OnPropertyChanged(nameof(LeftAxis), before, after);
            }
        }

        CartesianAxis RightAxis
        {
            get => rightAxis;
            set
            {
                if (Equals(rightAxis, value))
                {
                    return;
                }

                var before = RightAxis;
                rightAxis = value;
                var after = RightAxis;

                OnPropertyChanged(nameof(RightAxis), before, after);
            }
        }

        /// <summary>
        /// Axes are rebuilt first so that the series get the current axis objects.
        /// Stale series are removed before rows are processed. Rows are awaited one at a time, so
        /// series are added in the order of the rows.
        /// </summary>
        async void ApplyCommand()
        {
            // Series and control lines below are bound to LeftAxis and RightAxis, so these must be
            // replaced before anything reads them.
            UpdateAxis();

            RemoveMissingSeries();

            // The dates or units may have changed since the last Apply, so every series is read anew.
            tempData.Clear();
            LeftData.Clear();
            RightData.Clear();

            // The control lines of both axes are rebuilt on the new axis objects.
            ControlLines.Clear();
            foreach (var controlLine in Settings.Y1Axis.ControlLines) ControlLines.Add(CreateControlLine(controlLine, LeftAxis));
            foreach (var controlLine in Settings.Y2Axis.ControlLines) ControlLines.Add(CreateControlLine(controlLine, RightAxis));

            // Each await lets the UI thread run between rows, so the chart fills in one series at
            // a time while later rows are still loading.
            foreach (var row in Settings.Y1Axis.AddedDataRows)
            {
                // A null result means a series for this location and data type already exists in
                // this pass, for example when the same row is listed on both axes. In that case
                // nothing new is added.
                var series = await UpdateOrCreateSeries(row, LeftAxis, Settings.Y1Axis.QueryString);

                if (series != null)
                {
                    LeftData.Add(series);
                }
            }

            foreach (var row in Settings.Y2Axis.AddedDataRows)
            {
                var series = await UpdateOrCreateSeries(row, RightAxis, Settings.Y2Axis.QueryString);

                if (series != null)
                {
                    RightData.Add(series);
                }
            }
        }

        public string LeftQueryString
        {
            get => leftQueryString;
            set
            {
                // Ordinal comparison, so a change that only alters letter case still counts as a
                // change and raises notification.
                if (string.Equals(leftQueryString, value, StringComparison.Ordinal))
                {
                    return;
                }

                var before = LeftQueryString;
                leftQueryString = value;
                var after = LeftQueryString;

                OnPropertyChanged(nameof(LeftQueryString), before, after);
            }
        }

        private bool CanApply()
        {
            return true;
        }

        CartesianAxis CreateAxis(GraphAxisSettingsViewModel settings)
        {
            // A particle axis shows the particles label followed by the settings' PrettyString in
            // parentheses. Any other type shows the environmentals label alone. A missing resource
            // yields null from TryFindResource, so the title may be empty.
            string title = settings.Type == GraphAxisSettingsViewModel.AxisType.Particle ? $"{Application.Current.TryFindResource("Label_Particles")} ({settings.PrettyString})" : (string)Application.Current.TryFindResource("Label_Environmentals");

            if (settings.UseLinearAxis)
            {
                var axis = new LinearAxis()
                {
                    Title = title,
                };

                // Fixed limits apply only to a linear axis. A logarithmic axis ignores
                // UseAutoScale, LinearMin and LinearMax and always scales itself.
                if (!settings.UseAutoScale)
                {
                    axis.Minimum = settings.LinearMin;
                    axis.Maximum = settings.LinearMax;
                }

                return axis;
            }

            return new LogarithmicAxis()
            {
                Title = title,
            };
        }

        GraphControlLine CreateControlLine(GraphControlLineSettingsViewModel settings, CartesianAxis axis)
        {
            var controlLine = new GraphControlLine();
            // The line is positioned against the given axis, so it must be created after
            // UpdateAxis has produced that axis.
            controlLine.Update(settings, axis);

            return controlLine;
        }

        public class GraphLineDataPointViewModel
        {
            public DateTime Timestamp { get; set; }

            public double? ChartValue { get; set; }

            /// <summary>
            /// When IsLogarithmicZero is set, the tooltip shows 0 whatever ChartValue holds.
            /// Otherwise it shows ChartValue, including null.
            /// </summary>
            public double? TooltipValue => IsLogarithmicZero ? 0 : ChartValue;

            public bool IsLogarithmicZero { get; set; }
        }

        async Task<List<GraphLineDataPointViewModel>> ReadData(string location, string channelType, string queryString)
        {
            var samples = new List<GraphLineDataPointViewModel>();

            using (var db = new ConfigDbContext())
            {
                var channels = DatabaseHelper.GetDistinctChannels(channelType);
                var locations = new List<string> { location };

                // The date filter uses the dates held in Settings, converted to UTC, not this
                // class's own DataStartDate and DataEndDate properties.
                var temp = DatabaseHelper.GetSamplesDbCommand(
                                     distinctChannels: channels,
                                     locations: locations,
                                     startDate: Settings.DataStartDate?.ToUniversalTime(),
                                     endDate: Settings.DataEndDate?.ToUniversalTime(),
                                     sortField: "Timestamp",
                                     sortOrder: "asc");

                // Only the first tuple item, the command, is used here.
                var cmd = temp.Item1;

                using (var conn = db.Database.GetDbConnection())
                {
                    using (cmd)
                    {
                        cmd.Connection = conn;

                        using(var reader = await cmd.ExecuteReaderAsync())
                        {
                            while (await reader.ReadAsync())
                            {
                                // The Timestamp column is read as a string and parsed with the
                                // invariant culture. A non-string value there makes the cast
                                // throw.
                                samples.Add(new GraphLineDataPointViewModel
                                {
                                    Timestamp = DateTime.Parse((string)reader["Timestamp"], CultureInfo.InvariantCulture),
                                    ChartValue = await reader.IsDBNullAsync(reader.GetOrdinal(queryString + "0")) ? null : reader[queryString + "0"] is double ? (double?)reader[queryString + "0"] : (long?)reader[queryString + "0"]
                                });
                            }
                        }
                    }
                }
            }

            // Rows are sorted again in memory by the parsed DateTime, so the order no longer
            // depends on how the stored timestamp strings compare.
            return samples
                .OrderBy(i => i.Timestamp)
                .ToList();
        }

        void RemoveMissingSeries()
        {
            //Remove old rows
            foreach (var row in tempData.Select(row => new { row, axis1 = Settings.Y1Axis.AddedDataRows.FirstOrDefault(x => x.Location.Equals(row.Location) && x.DataType.SystemName.Equals(row.DataType.SystemName)), axis2 = Settings.Y2Axis.AddedDataRows.FirstOrDefault(x => x.Location.Equals(row.Location) && x.DataType.SystemName.Equals(row.DataType.SystemName)) }).Where(a => a.axis1 == null && a.axis2 == null).Select(a => a.row).ToList())
            {
                tempData.Remove(row);
                // The same series object may sit in LeftData, RightData or neither. Remove on a
                // collection that does not hold it has no effect.
                LeftData.Remove(row);
                RightData.Remove(row);
            }
        }

        void UpdateAxis()
        {
            LeftAxis = CreateAxis(Settings.Y1Axis);
            RightAxis = CreateAxis(Settings.Y2Axis);

            // Only the right axis is moved. The left axis keeps the control's default location.
            RightAxis.HorizontalLocation = Telerik.Charting.AxisHorizontalLocation.Right;
        }

        /// <summary>
        /// Cache of the series built during the current Apply, searched by location and data type
        /// in UpdateOrCreateSeries and pruned in RemoveMissingSeries.
        /// </summary>
        ObservableCollection<GraphSeriesViewModel> tempData = new ObservableCollection<GraphSeriesViewModel>();

        /// <summary>
        /// Returns a new series only when none is cached for the row. An existing series is updated
        /// in place and null is returned, so callers add only newly created series.
        /// </summary>
        async Task<GraphSeriesViewModel> UpdateOrCreateSeries(GraphAxisSettingsViewModel.GraphSeriesSettingsViewModel row, CartesianAxis axis, string queryString)
        {
            var series = tempData.FirstOrDefault(x => x.Location.Equals(row.Location) && x.DataType.SystemName.Equals(row.DataType.SystemName));

            if (series == null)
            {
                var data = await ReadData(row.Location, row.DataType.SystemName, queryString);

                var min = double.NaN;
                var max = double.NaN;
                var average = double.NaN;

                // Statistics skip null points. For the values 2, null and 4, min is 2, max is 4
                // and average is 3. If every value is null, or no rows come back, all three stay
                // NaN.
                var validData = data.Where(x => x.ChartValue != null).ToList();

                if (validData.Any())
                {
                    min = validData.Min(x => x.ChartValue.Value);
                    max = validData.Max(x => x.ChartValue.Value);
                    average = validData.Average(x => x.ChartValue.Value);
                }

                var vm = new GraphSeriesViewModel
                {
                    Location = row.Location,
                    DataType = row.DataType,
                    RenderOptions = chartRenderOptions,
                    Items = new ObservableCollection<GraphLineDataPointViewModel>(data),
                    Axis = axis,
                    Max = max,
                    Min = min,
                    Average = average
                };

                // The series is added to the cache only after Update, so a later lookup in the
                // same pass finds it already configured.
                vm.Update(row, axis);
                tempData.Add(vm);

                return vm;
            }
            else
            {
                series.Update(row, axis);
            }

            return null;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        protected void OnPropertyChanged(string propertyName, object before, object after)
        {
            Action changed = () => OnPropertyChanged(propertyName);
            // The interceptor decides whether and when to run the action that raises
            // PropertyChanged. The old and new values are passed along for its use.
            PropertyChangedNotificationInterceptor.Intercept(this, changed, propertyName, before, after);
        }
    }
}
