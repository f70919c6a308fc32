/*
 * Builds the column layout for a saved data-table definition, loads one page of sample rows into a
 * Telerik grid, and exports the loaded rows to CSV, Excel or PDF. LoadDataTable reconciles the
 * per-channel, indoor-air-quality and data-tag columns with the grid, then calls
 * GetTableFromQuery, which turns the definition's CSV fields into filter arguments for
 * DatabaseHelper and loads the result into a System.Data.DataTable. Sorting and paging re-run the
 * query without recounting rows, and the export methods take the DataTable that GetTableFromQuery
 * returns. Both LoadDataTable and GetTableFromQuery read DistinctDataTagNames, which is only set
 * in OnLoaded, so they depend on the control having loaded first. The two header fields are shared
 * between ExportToSpreadsheet and its per-cell handler, and they are reset at the start of each
 * export.
 */
using QuaveTix.Authentication;
using QuaveTix.Controls;
using QuaveTix.Helpers;
using QuaveTix.Settings;
using Database.Model;
using Telerik.Windows;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.Controls.GridView.SpreadsheetStreamingExport;
using Telerik.Windows.Data;
using Telerik.Documents.SpreadsheetStreaming;
using Telerik.Reporting;
using Telerik.Reporting.Processing;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Media;
using Microsoft.EntityFrameworkCore;
using Binding = System.Windows.Data.Binding;

namespace QuaveTix.Views.Data.DataTable {
    /// <summary>
    /// Filter value that pairs an instrument id with its display text. Equality and hashing use
    /// only InstrumentId, so two instances with different text still count as the same instrument.
    /// </summary>
    public class SimpleInstrument {
        public string DisplayText { get; set; }
        public int InstrumentId { get; set; }

        /// <summary>
        /// Compares InstrumentId only, which keeps Equals consistent with GetHashCode below.
        /// </summary>
        public override bool Equals(object obj) {
            return obj is SimpleInstrument instrument &&
                   instrument.InstrumentId == InstrumentId;
        }

        public override int GetHashCode() {
            // The id itself is the hash, so equal instances always hash alike.
            return InstrumentId;
        }

        public override string ToString() {
            // string.Join relies on this when it writes the instrument filter into the
            // applied-filters summary.
            return DisplayText;
        }
    }

    public partial class DataTable : System.Windows.Controls.UserControl {
        /// <summary>
        /// Tag names that have at least one non-empty value, de-duplicated and sorted. Their order
        /// fixes which DataTag{index} result column each tag binds to, so column building and the
        /// query must both use this same list.
        /// </summary>
        public IReadOnlyCollection<string> DistinctDataTagNames { get; private set; }

        /// <summary>
        /// Makes sure the filter summary is written into only the first non-empty column-group
        /// header cell of an export. ExportToSpreadsheet resets it before every run.
        /// </summary>
        private bool gridViewSpreadStreamExportHeaderCellWritten;
        /// <summary>
        /// Formatted summary text (export time, user, filters) that the header handler writes into
        /// that single header cell.
        /// </summary>
        private string gridViewSpreadStreamExportHeaderData;

        /// <summary>
        /// Looked up from the enclosing DataTablePanel each time it is read, so it always reflects
        /// the panel's current selection rather than a cached one.
        /// </summary>
        private Database.Model.DataTable SelectedDataTable => this.ParentOfType<DataTablePanel>().SelectedDataTable;

        /// <summary>
        /// Captured in the constructor before any dynamic columns are added, so it counts only the
        /// columns declared in markup.
        /// </summary>
        private int DataTableGridViewInitialColumnCount { get; }

        public DataTable() {
            InitializeComponent();
            Loaded += OnLoaded;

            // Sorting and paging share one handler, which re-queries the current page but keeps
            // the pager's existing item count.
            DataTableGridView.Sorted += DataTableGridView_OnSortedOrPaged;
            DataTableGridViewPager.PageIndexChanged += DataTableGridView_OnSortedOrPaged;

            DataTableGridViewInitialColumnCount = DataTableGridView.Columns.Count;
        }

        #region Frozen Columns Logit
        /// <summary>
        /// Freezes every column up to and including Timestamp. For example, Timestamp at display
        /// index 2 gives LeftFrozenColumnCount 3. If no column is named Timestamp, the frozen count
        /// is left unchanged.
        /// </summary>
        private void UpdateFrozenColumns() {
            var timestampColumn = DataTableGridView.Columns.OfType<GridViewColumn>()
                .FirstOrDefault(c => c.UniqueName == "Timestamp");
            if (timestampColumn != null) {
                DataTableGridView.LeftFrozenColumnCount = timestampColumn.DisplayIndex + 1;
            }
        }
        #endregion

        private void OnLoaded(object sender, RoutedEventArgs e) {
            using var db = new ConfigDbContext();
            // The non-empty-value filter runs in the database. After the first ToList, the
            // whitespace and "Tag" exclusions and the sort run in memory, with the default string
            // comparer doing the ordering.
            DistinctDataTagNames = db.SampleDataTags.Where(sampleDataTag => sampleDataTag.Value != null && sampleDataTag.Value != string.Empty).Select(sampleDataTag => sampleDataTag.Name).Distinct().ToList()
                .Where(tag => !string.IsNullOrWhiteSpace(tag) && tag != "Tag").OrderBy(sampleDataTagName => sampleDataTagName).ToList();

            // Runs after loading so that it sees the display indexes the grid was built with.
            UpdateFrozenColumns();
        }

        /// <summary>
        /// Rebuilds the dynamic columns for the selected definition and then reloads the first
        /// query with a fresh total count. With no selection it returns before setting the busy
        /// flag.
        /// </summary>
        public async Task LoadDataTable() {
            if (SelectedDataTable == null) {
                return;
            }

            DataTableGridView.IsBusy = true;

            // Awaiting the delay gives control back to the dispatcher for half a second, during
            // which the busy indicator set above can be drawn.
            await Task.Delay(TimeSpan.FromSeconds(.5));

            // Detaches the old rows before columns are added, removed or reordered below.
            DataTableGridView.ItemsSource = null;

            //Add additional columns.
            var distinctChannels = DatabaseHelper.GetDistinctChannels();
            // Unit keys such as "Air_raw" or "Liquid_m³". A null UnitsCsv gives an empty set, so
            // every unit-dependent particle column ends up hidden.
            var unitsSelectedForVisibleColumns = SelectedDataTable.UnitsCsv?.Split(',').ToDictionary(unit => unit, unit => true) ?? new Dictionary<string, bool>();
            bool anyAirParticleCounters;
            bool anyLiquidParticleCounters;
            using (var db = new ConfigDbContext()) {
                // These two flags only affect whether the raw particle-count columns are visible.
                // Which counter kinds exist decides whether "Air_raw" or "Liquid_raw" applies.
                anyAirParticleCounters = db.Instruments.Any(instrument => !instrument.IsLiquidParticleCounter);
                anyLiquidParticleCounters = db.Instruments.Any(instrument => instrument.IsLiquidParticleCounter);
            }

            // Keys here are particle sizes written with the invariant "0.0###" format, analog
            // channel labels, DataTableColumnSelection names, and "DataTag:name" entries. A null
            // VisibleColumnsCsv hides every dynamic column.
            var visibleColumnSelectionDictionary =
                SelectedDataTable.VisibleColumnsCsv?.Split(',').ToDictionary(visibleColumn => visibleColumn, i => true)
                ?? new Dictionary<string, bool>();

            var dynamicColumns = new List<SortableGridViewDataColumn>();

            // The index is the channel's position in distinctChannels, and it must match the
            // Data{index} and DataNormalized…{index} fields that the query builds from the same
            // helper call. A particle channel yields a raw column, four normalized columns and,
            // when IAQ is enabled, two more columns. A non-particle channel yields one column.
            dynamicColumns.AddRange(distinctChannels.SelectMany((channel, index) => {
                var columns = (new[] {
                    new SortableGridViewDataColumn {
                        // Particle sizes keep one to four decimals, so 0.5 becomes "0.5 μm" and
                        // 0.3125 becomes "0.3125 μm". Analog channels go through the friendly-name
                        // converter. RH and TEMP get one decimal, and other channels keep default
                        // formatting. The raw column shows when its size or label is selected and
                        // either the channel is analog or a matching counter kind exists with its
                        // raw unit selected. For example, size "0.5" with only "Air_raw" selected
                        // and no air counters stays hidden.
                        Header = channel.IsParticleChannel
                            ? string.Format("{0:0.0###} μm", channel.ParticleSize.Value)
                            : ValueConverters.AnalogChannelNameToFriendlyName.Convert(channel.Label),
                        Footer = "_",
                        ColumnGroupName = "Channels",
                        DataMemberBinding = new Binding($"Data{index}"),
                        DataFormatString = channel.Label == "RH" ? "{0:N1}" : channel.Label == "TEMP" ? "{0:N1}" : null,
                        IsVisible = visibleColumnSelectionDictionary.ContainsKey(channel.IsParticleChannel ? channel.ParticleSize.Value.ToString("0.0###", System.Globalization.CultureInfo.InvariantCulture) : channel.Label)
                        && (!channel.IsParticleChannel
                        || (anyAirParticleCounters && unitsSelectedForVisibleColumns.ContainsKey("Air_raw"))
                        || (anyLiquidParticleCounters && unitsSelectedForVisibleColumns.ContainsKey("Liquid_raw")))
                    }
                }).Concat(
                    channel.IsParticleChannel
                        ? new[] {
                        new SortableGridViewDataColumn {
                            // Per-volume normalized counts for the same size, shown with two
                            // decimals. Each is visible only when the size is selected and the
                            // matching ft³, m³, L or mL unit is selected.
                            Header = $"{channel.ParticleSize.Value:0.0###} {TryFindResource("Label_Unit_FeetCubed") as string}",
                            Footer = "_",
                            ColumnGroupName = "Channels",
                            DataMemberBinding = new Binding($"DataNormalizedFT3{index}"),
                            DataFormatString = "{0:N2}",
                            IsVisible = visibleColumnSelectionDictionary.ContainsKey(channel.ParticleSize.Value.ToString("0.0###", System.Globalization.CultureInfo.InvariantCulture))
                            && (unitsSelectedForVisibleColumns.ContainsKey("Air_ft³") || unitsSelectedForVisibleColumns.ContainsKey("Air_ft³"))
                        },
                        new SortableGridViewDataColumn {
                            Header = $"{channel.ParticleSize.Value:0.0###} {TryFindResource("Label_Unit_MeterCubed") as string}",
                            Footer = "_",
                            ColumnGroupName = "Channels",
                            DataMemberBinding = new Binding($"DataNormalizedM3{index}"),
                            DataFormatString = "{0:N2}",
                            IsVisible = visibleColumnSelectionDictionary.ContainsKey(channel.ParticleSize.Value.ToString("0.0###", System.Globalization.CultureInfo.InvariantCulture))
                            && (unitsSelectedForVisibleColumns.ContainsKey("Air_m³") || unitsSelectedForVisibleColumns.ContainsKey("Liquid_m³"))
                        },
                        new SortableGridViewDataColumn {
                            Header = $"{channel.ParticleSize.Value:0.0###} {TryFindResource("Label_Unit_Liters") as string}",
                            Footer = "_",
                            ColumnGroupName = "Channels",
                            DataMemberBinding = new Binding($"DataNormalizedL{index}"),
                            DataFormatString = "{0:N2}",
                            IsVisible = visibleColumnSelectionDictionary.ContainsKey(channel.ParticleSize.Value.ToString("0.0###", System.Globalization.CultureInfo.InvariantCulture))
                            && (unitsSelectedForVisibleColumns.ContainsKey("Air_L") || unitsSelectedForVisibleColumns.ContainsKey("Liquid_L"))
                        },
                        new SortableGridViewDataColumn {
                            Header = $"{channel.ParticleSize.Value:0.0###} {TryFindResource("Label_Unit_Milliliters") as string}",
                            Footer = "_",
                            ColumnGroupName = "Channels",
                            DataMemberBinding = new Binding($"DataNormalizedML{index}"),
                            DataFormatString = "{0:N2}",
                            IsVisible = visibleColumnSelectionDictionary.ContainsKey(channel.ParticleSize.Value.ToString("0.0###", System.Globalization.CultureInfo.InvariantCulture))
                            && (unitsSelectedForVisibleColumns.ContainsKey("Air_mL") || unitsSelectedForVisibleColumns.ContainsKey("Liquid_mL"))
                        },
                    }.Concat(!SettingsService.Current.IsIAQCalculationsEnabled ? new SortableGridViewDataColumn[0] : new[] {
                        new SortableGridViewDataColumn {
                            // Added only when IAQ calculations are enabled. Their visibility
                            // depends on the IAQ selections alone, not on the particle size. The
                            // PM column is always hidden for index 0, the first channel.
                            Header = $"{channel.ParticleSize.Value:0.0###} {TryFindResource("Label_Unit_MicrogramsPerCubicMeter") as string}",
                            Footer = "_",
                            ColumnGroupName = "IndoorAirQuality",
                            DataMemberBinding = new Binding($"DataNormalizedIAQ{index}"),
                            DataFormatString = "{0:N2}",
                            IsVisible = visibleColumnSelectionDictionary.ContainsKey(DataTableColumnSelection.IaqUgPerM3.ToString())
                        },
                        new SortableGridViewDataColumn {
                            Header = $"PM {channel.ParticleSize.Value:0.0###}",
                            Footer = "_",
                            ColumnGroupName = "IndoorAirQuality",
                            DataMemberBinding = new Binding($"DataNormalizedPM{index}"),
                            DataFormatString = "{0:N2}",
                            IsVisible = visibleColumnSelectionDictionary.ContainsKey(DataTableColumnSelection.IaqPM.ToString()) && index != 0
                        }
                    })
                    : new SortableGridViewDataColumn[0]);

                // Returns the array of columns for this one channel, which SelectMany flattens
                // into the whole list.
                return columns;
            }));

            // TPM and assumed density are added once, not per channel. Because they come after all
            // per-channel columns, the ordering step below places them at the end of the IAQ
            // group.
            if (SettingsService.Current.IsIAQCalculationsEnabled) {
                dynamicColumns.Add(new SortableGridViewDataColumn {
                    Header = "TPM",
                    Footer = "_",
                    ColumnGroupName = "IndoorAirQuality",
                    DataMemberBinding = new Binding($"DataNormalizedTPM"),
                    DataFormatString = "{0:N2}",
                    IsVisible = visibleColumnSelectionDictionary.ContainsKey(DataTableColumnSelection.IaqTPM.ToString())
                });

                dynamicColumns.Add(new SortableGridViewDataColumn {
                    Header = TryFindResource("Label_Particle_Density") as string,
                    Footer = "_",
                    ColumnGroupName = "IndoorAirQuality",
                    DataMemberBinding = new Binding($"AssumedParticleDensity"),
                    DataFormatString = "{0:N2}",
                    IsVisible = visibleColumnSelectionDictionary.ContainsKey(DataTableColumnSelection.IaqParticleDensityGPerML.ToString())
                });
            }

            // One combined tag column, followed by one column per distinct tag name.
            dynamicColumns.Add(new SortableGridViewDataColumn {
                Header = TryFindResource("Data_Table_Tag") as string,
                ColumnGroupName = "DataTags",
                DataMemberBinding = new Binding($"CombinedTag"),
                IsVisible = visibleColumnSelectionDictionary.ContainsKey(DataTableColumnSelection.DataTag.ToString())
            });

            // DataTag{index} follows the alphabetical order of DistinctDataTagNames, the same list
            // passed to the query. Commas are stripped from the visibility key because the
            // selection is stored comma-separated; tag "A,B" is looked up as "DataTag:AB".
            dynamicColumns.AddRange(DistinctDataTagNames.SelectMany((dataTagName, index) => new[] {
                    new SortableGridViewDataColumn {
                        Header = dataTagName,
                        ColumnGroupName = "DataTags",
                        DataMemberBinding = new Binding($"DataTag{index}"),
                        IsVisible = visibleColumnSelectionDictionary.ContainsKey($"{DataTableColumnSelection.DataTag}:{dataTagName.Replace(",", string.Empty)}")
                    }
            }));

            // Columns from earlier loads are recognised by their group name prefix. Markup columns
            // have no such group name, so they are never touched here.
            var existingDynamicallyAddedColumns = DataTableGridView.Columns
                .OfType<SortableGridViewDataColumn>()
                .Where(column =>
                    (column.ColumnGroupName?.StartsWith("Channels") ?? false)
                    || (column.ColumnGroupName?.StartsWith("IndoorAirQuality") ?? false)
                    || (column.ColumnGroupName?.StartsWith("DataTags") ?? false))
                .ToList();

            // Display indexes are only recomputed when a column was added or removed. Visibility
            // changes alone keep the user's current column order.
            var columnDisplayIndexesUpdated = false;

            for (var i = 0; i < dynamicColumns.Count; i++) {
                // A column counts as the same one when both its header text and its binding path
                // match. The grid's column is kept and only its IsVisible is updated, and it
                // replaces the new object in the list so that later ordering works on the column
                // actually in the grid.
                var existingColumn = existingDynamicallyAddedColumns.FirstOrDefault(existing => (string)existing.Header == (string)dynamicColumns[i].Header
                    && existing.DataMemberBinding.Path.Path == dynamicColumns[i].DataMemberBinding.Path.Path);
                if (existingColumn == null) {
                    DataTableGridView.Columns.Add(dynamicColumns[i]);
                    columnDisplayIndexesUpdated = true;
                }
                else {
                    existingColumn.IsVisible = dynamicColumns[i].IsVisible;
                    dynamicColumns[i] = existingColumn;
                }
            }

            foreach (var existingDynamicallyCreatedColumn in existingDynamicallyAddedColumns) {
                if (dynamicColumns.FirstOrDefault(newColumn => (string)newColumn.Header == (string)existingDynamicallyCreatedColumn.Header
                    && newColumn.DataMemberBinding.Path.Path == existingDynamicallyCreatedColumn.DataMemberBinding.Path.Path) == null) {
                    // Drops columns the current definition no longer produces, for example after a
                    // data tag stops having values.
                    DataTableGridView.Columns.Remove(existingDynamicallyCreatedColumn);
                    columnDisplayIndexesUpdated = true;
                }
            }

            // Order the dynamically-created columns.
            dynamicColumns = dynamicColumns.Select((column, index) => (column, index))
                .OrderBy(i => i.column.ColumnGroupName == "Channels" ? 1 : (i.column.ColumnGroupName == "IndoorAirQuality" ? 2 : 3))
                .ThenBy(i => i.index)
                .Select(i => i.column).ToList();

            // Assumes the markup columns come first in Columns and the dynamic ones after them.
            // The first 9 grid columns keep positions 0–8, the dynamic columns take the next
            // block, and the remaining markup columns move after them. Example: 12 markup and 5
            // dynamic columns give markup 0–8 at 0–8, dynamic at 9–13, and markup 9–11
            // (Columns[9..11]) at 14–16.
            if (columnDisplayIndexesUpdated) {
                for (var i = 0; i < DataTableGridView.Columns.Count; i++) {
                    if (i < 9) {
                        DataTableGridView.Columns[i].DisplayIndex = i;
                    }
                    else if (i < 9 + dynamicColumns.Count) {
                        dynamicColumns[i - 9].DisplayIndex = i;
                    }
                    else {
                        DataTableGridView.Columns[i - dynamicColumns.Count].DisplayIndex = i;
                    }
                }
            }

            // Markup columns tagged with a DataTableColumnSelection value take their visibility
            // from the selection. Columns without such a tag, including every dynamic column
            // created here, are left as they are.
            foreach (var columnItem in DataTableGridView.Columns) {
                var column = columnItem;
                var columnTag = column.Tag;
                if (columnTag is DataTableColumnSelection selection) {
                    column.IsVisible = visibleColumnSelectionDictionary.ContainsKey(selection.ToString());
                }
            }

            // Sorts newest first only when nothing is sorted yet, so a sort the user chose
            // survives reloads.
            if (!DataTableGridView.SortDescriptors.Any()) {
                DataTableGridView.SortDescriptors.Add(new ColumnSortDescriptor {
                    Column = DataTableGridView.Columns["Timestamp"],
                    SortDirection = System.ComponentModel.ListSortDirection.Descending
                });
            }

            await GetTableFromQuery(updateControls: true, queryTotalItemCount: true);
        }

        /// <summary>
        /// Re-queries the page now shown. The total count is not requested, so the pager keeps the
        /// count from the last full load.
        /// </summary>
        private async void DataTableGridView_OnSortedOrPaged(object sender, EventArgs e) {
            await this.GetTableFromQuery(queryTotalItemCount: false);
        }

        /// <summary>
        /// Returns the loaded rows, the total count and readable filter lines. With no selection it
        /// returns (null, 0, null). usePaging false passes page size and index 0 to the command
        /// builder. updateControls false leaves the grid and pager untouched but still toggles the
        /// busy flag. defaultSort forces Timestamp ascending, ignoring the grid's sort.
        /// </summary>
        public async Task<(System.Data.DataTable DataTable, int TotalItemCount, IList<string> DataFiltersApplied)> GetTableFromQuery(bool usePaging = true, bool updateControls = true, bool defaultSort = false, bool queryTotalItemCount = true) {
            if (SelectedDataTable == null) {
                DataTableGridView.IsBusy = false;
                return (null, 0, null);
            }

            var distinctChannels = DatabaseHelper.GetDistinctChannels();
            string sortColumn = null;
            string sortDirection = null;
            string[] filterChannels = null;
            string[] filterModels = null;
            List<SimpleInstrument> filterInstruments = null;
            string[] filterGroups = null;
            string[] filterLocations = null;
            string[] filterPresets = null;
            string[] filterSamplePlans = null;
            string[] filterCertifications = null;
            string[] filterUsers = null;
            string[] filterTags = null;
            string[] filterAlerts = null;
            string[] filterFaults = null;
            DateTime? dateTimeStart = null;
            DateTime? dateTimeEnd = null;

            var pageSize = 0;
            var pageIndex = 0;

            var unitsSelectedForVisibleColumns = SelectedDataTable.UnitsCsv?.Split(',').ToDictionary(unit => unit, unit => true) ?? new Dictionary<string, bool>();

            // Local function that fills the outer variables declared above. It is called once,
            // before the filter summary and the command are built.
            void GetQueryParameters() {
                // Get sort column name and direction.
                if (defaultSort) {
                    sortColumn = "Timestamp";
                    sortDirection = "asc";
                }
                else if (DataTableGridView.SortDescriptors.Count == 1 && DataTableGridView.SortDescriptors[0] is SortDescriptorBase sortDescriptor) {
                    var dataFieldSortDescriptor = DataTableGridView.SortDescriptors[0] as Telerik.Windows.Data.SortDescriptor;
                    var sortGridColumn = (DataTableGridView.SortDescriptors[0] as ColumnSortDescriptor)?.Column as GridViewBoundColumnBase;
                    sortColumn = sortGridColumn?.DataMemberBinding.Path.Path ?? dataFieldSortDescriptor?.Member;
                    sortDirection = sortDescriptor.SortDirection == System.ComponentModel.ListSortDirection.Ascending ? "asc" : "desc";

                    // The query does a join to get names for Channel IDs, Instrument IDs, etc, so the column name has to be changed.
                    if (sortColumn == "Name") {
                        sortColumn = "Instruments.Name";
                    }
                }

                // Setup query filter parameters.
                using var db = new ConfigDbContext();

                // Each id goes through int.Parse and a separate SingleOrDefault lookup. When no
                // instrument matches, the display text falls back to the id number.
                filterInstruments = SelectedDataTable.InstrumentsCsv?.Split(',').Select(int.Parse).Select(instrumentId =>
                    (instrumentId, instrument: db.Instruments.SingleOrDefault(instrument => instrument.InstrumentId == instrumentId))).Select(pair => new SimpleInstrument {
                        DisplayText = pair.instrument?.ToString() ?? pair.instrumentId.ToString(),
                        InstrumentId = pair.instrumentId
                    }).ToList();

                // A null CSV leaves the matching filter null. Values are split on commas and are
                // not trimmed.
                filterChannels = SelectedDataTable.ParticleSizesCsv?.Split(',');
                filterModels = SelectedDataTable.ModelsCsv?.Split(',');
                filterGroups = SelectedDataTable.GroupsCsv?.Split(',');
                filterLocations = SelectedDataTable.LocationsCsv?.Split(',');
                filterPresets = SelectedDataTable.PresetsCsv?.Split(',');
                filterSamplePlans = SelectedDataTable.SamplePlansCsv?.Split(',');
                filterCertifications = SelectedDataTable.CertificationsCsv?.Split(',');
                filterUsers = SelectedDataTable.UsersCsv?.Split(',');
                filterTags = SelectedDataTable.TagsCsv?.Split(',');
                // AlertsCsv stores both kinds, which are separated here by their "IsAlert" or
                // "IsFault" prefix.
                filterAlerts = SelectedDataTable.AlertsCsv?.Split(',').Where(alert => alert.StartsWith("IsAlert")).ToArray();
                filterFaults = SelectedDataTable.AlertsCsv?.Split(',').Where(alert => alert.StartsWith("IsFault")).ToArray();
                // Stored dates are converted to UTC for the query. The summary below converts them
                // back to local time for display.
                dateTimeStart = SelectedDataTable.DataStartDate?.ToUniversalTime();
                dateTimeEnd = SelectedDataTable.DataEndDate?.ToUniversalTime();

                pageSize = usePaging ? DataTableGridViewPager.PageSize : 0;
                pageIndex = usePaging ? DataTableGridViewPager.PageIndex : 0;

                // A rolling range only applies when neither fixed date is set, and it only sets a
                // start. For example, 3600 seconds gives rows from the last hour up to now.
                if (SelectedDataTable.DataRollingTimeRangeInSeconds.HasValue) {
                    if (!dateTimeStart.HasValue && !dateTimeEnd.HasValue) {
                        dateTimeStart = DateTime.UtcNow.AddSeconds(SelectedDataTable.DataRollingTimeRangeInSeconds.Value * -1);
                    }
                }
            }

            DataTableGridView.IsBusy = true;

            GetQueryParameters();

            var dataFiltersApplied = new List<string>();
            // Each line reads "label: a, b". A missing resource key gives null from
            // TryFindResource, which the interpolation renders as empty text.
            if (filterChannels?.Any() == true) dataFiltersApplied.Add($"{TryFindResource("Header_Particle_Sizes")}: {string.Join(", ", filterChannels)}");
            if (filterModels?.Any() == true) dataFiltersApplied.Add($"{TryFindResource("Label_Model")}: {string.Join(", ", filterModels)}");
            if (filterInstruments?.Any() == true) dataFiltersApplied.Add($"{TryFindResource("Label_Instrument")}: {string.Join(", ", filterInstruments)}");
            if (filterGroups?.Any() == true) dataFiltersApplied.Add($"{TryFindResource("Label_Group")}: {string.Join(", ", filterGroups)}");
            if (filterLocations?.Any() == true) dataFiltersApplied.Add($"{TryFindResource("Header_Location")}: {string.Join(", ", filterLocations)}");
            // Presets and certifications share one line, with presets listed first.
            if (filterPresets?.Any() == true || filterCertifications?.Any() == true) dataFiltersApplied.Add($"{TryFindResource("Data_Table_PresetCertification")}: {string.Join(", ", (filterPresets ?? Enumerable.Empty<string>()).Concat(filterCertifications ?? Enumerable.Empty<string>()))}");
            if (filterSamplePlans?.Any() == true) dataFiltersApplied.Add($"{TryFindResource("Header_Routine")}: {string.Join(", ", filterSamplePlans)}");
            if (filterUsers?.Any() == true) dataFiltersApplied.Add($"{TryFindResource("Header_User")}: {string.Join(", ", filterUsers)}");
            if (filterTags?.Any() == true) dataFiltersApplied.Add($"{TryFindResource("Data_Table_Tag")}: {string.Join(", ", filterTags)}");
            // Each alert or fault key is shown through its "Label_" + key resource, falling back
            // to the raw key.
            if (filterAlerts?.Any() == true) dataFiltersApplied.Add($"{TryFindResource("Label_Alerts")}: {string.Join(", ", filterAlerts.Select(alert => TryFindResource($"Label_{alert}") ?? alert))}");
            if (filterFaults?.Any() == true) dataFiltersApplied.Add($"{TryFindResource("Label_Faults")}: {string.Join(", ", filterFaults.Select(fault => TryFindResource($"Label_{fault}") ?? fault))}");

            // Builds "from" and/or "to" text in local time. Trim drops the leading space that
            // appears when only the end date is set.
            var dateTime = string.Empty;
            if (dateTimeStart.HasValue) {
                dateTime += string.Format(TryFindResource("Data_Table_Timestamp_Filter_From") as string, dateTimeStart.Value.ToLocalTime());
            }
            if (dateTimeEnd.HasValue) {
                dateTime += " " + string.Format(TryFindResource("Data_Table_Timestamp_Filter_To") as string, dateTimeEnd.Value.ToLocalTime());
            }

            if (!string.IsNullOrWhiteSpace(dateTime)) {
                dataFiltersApplied.Add($"{TryFindResource("Data_Table_Timestamp")}: {dateTime.Trim()}");
            }

            (DbCommand dbCommand, int totalItemCount) = await Task.Run(() => {
                return DatabaseHelper.GetSamplesDbCommand(distinctChannels, DistinctDataTagNames.ToList(), filterChannels, filterModels, filterInstruments, filterGroups, filterLocations, filterPresets, filterSamplePlans, filterCertifications, filterUsers, filterTags, filterAlerts, filterFaults, dateTimeStart, dateTimeEnd, sortColumn, sortDirection, pageSize, pageIndex, includeTotalItemCount: queryTotalItemCount, unitsSelected: unitsSelectedForVisibleColumns);
            });

            var dataTable = new System.Data.DataTable();
            // Runs the reader on a worker thread with a new context and connection. The context,
            // connection and command are disposed once Load has read every returned row into
            // memory.
            await Task.Run(() => {
                using var db = new ConfigDbContext();
                using var con = db.Database.GetDbConnection();
                using var command = dbCommand;
                command.Connection = con;

                using var reader = command.ExecuteReader();
                dataTable.Load(reader);
            });

            // The count is applied only when it was requested, so a sort or page change does not
            // reset the pager's total.
            if (updateControls) {
                if (queryTotalItemCount) {
                    DataTableGridViewPager.ItemCount = totalItemCount;
                }

                DataTableGridView.ItemsSource = dataTable.DefaultView;
            }
            DataTableGridView.IsBusy = false;

            return (dataTable, totalItemCount, dataFiltersApplied);
        }

        /// <summary>
        /// Finds the humidity column by header text, whether it is a TextBlock or plain text, so
        /// its values can be written as percentages. No font is passed, so CSV cells keep default
        /// styling.
        /// </summary>
        public void ExportToCsv(string exportFileName, System.Data.DataTable dataTableToExport, IList<string> dataFiltersApplied) {
            ExportToSpreadsheet(exportFileName, dataTableToExport, dataFiltersApplied, SpreadStreamExportFormat.Csv, null, DataTableGridView.Columns.Cast<GridViewColumn>().FirstOrDefault(column => ((column.Header as System.Windows.Controls.TextBlock)?.Text ?? column.Header.ToString()) == "RH") as IExportableColumn, Timestamp);
        }

        /// <summary>
        /// The grid's font is passed so Excel cells use the same font family as the grid.
        /// </summary>
        public void ExportToExcel(string exportFileName, System.Data.DataTable dataTableToExport, IList<string> dataFiltersApplied) {
            ExportToSpreadsheet(exportFileName, dataTableToExport, dataFiltersApplied, SpreadStreamExportFormat.Xlsx, DataTableGridView.FontFamily, DataTableGridView.Columns.Cast<GridViewColumn>().FirstOrDefault(column => ((column.Header as System.Windows.Controls.TextBlock)?.Text ?? column.Header.ToString()) == "RH") as IExportableColumn, Timestamp);
        }

        /// <summary>
        /// Starts an asynchronous export and returns before it finishes. The overlay is hidden and
        /// the audit entry recorded only in the completion handler.
        /// </summary>
        private void ExportToSpreadsheet(string exportFileName, System.Data.DataTable dataTableToExport, IList<string> dataFiltersApplied, SpreadStreamExportFormat exportFormat, FontFamily excelFontFamily, IExportableColumn rhColumn, IExportableColumn timestampColumn) {
            var progressIndicator = new LorledorProgressBar { ProgressLabel = TryFindResource("Window_Title_Exporting_Data") as string, ProgressBar = { IsIndeterminate = true } };
            progressIndicator.ShowOverlay();

            // Exports every row of the given table's default view, not just the page shown in the
            // grid.
            var itemsToExport = dataTableToExport.DefaultView.OfType<DataRowView>().ToList();

            // Scales the bar to the row count in page units. For example, 2,500 rows with a page
            // size of 100 gives a maximum of 2,500, and 100 or fewer rows keep 100.
            var maxProgressBarValue = 100;
            if (itemsToExport.Count > DataTableGridViewPager.PageSize) {
                maxProgressBarValue = itemsToExport.Count * 100 / DataTableGridViewPager.PageSize;
            }
            progressIndicator.ProgressBar.IsIndeterminate = false;
            progressIndicator.ProgressBar.Maximum = maxProgressBarValue;

            var gridViewSpreadStreamExport = new GridViewSpreadStreamExport(DataTableGridView, exportFormat);
            var startTimeColumn = DataTableGridView.Columns.Cast<GridViewColumn>().FirstOrDefault(c => c.UniqueName == "StartTime");
            // The bar is only moved at multiples of ten percent.
            gridViewSpreadStreamExport.AsyncExportProgressChanged += (o, args) => {
                if (args.ProgressPercentage % 10 == 0)
                    progressIndicator.ProgressBar.Value = args.ProgressPercentage;
            };

            // Reset before each run so the summary appears exactly once per file.
            gridViewSpreadStreamExportHeaderCellWritten = false;
            // Placeholder 0 is the local export time, 1 is the current username and 2 is the
            // comma-joined filter lines.
            gridViewSpreadStreamExportHeaderData = string.Format(TryFindResource("Report_Data_Spreadsheet_Header") as string, DateTime.Now, AuthenticationService.Current.AuthenticatedUsername, string.Join(", ", dataFiltersApplied));

            // Maps result field names to their Channels or IAQ grid columns. ToDictionary requires
            // each bound member name to be unique.
            var dataMemberNameToColumnDictionary = DataTableGridView.Columns.OfType<GridViewBoundColumnBase>()
                .Where(column => column.ColumnGroupName == "Channels" || column.ColumnGroupName == "IndoorAirQuality")
                .ToDictionary(column => column.GetDataMemberName(), column => column as IExportableColumn);

            // For each exported column that has at least one non-null value, computes average,
            // minimum, maximum and standard deviation over all rows being exported. Columns with
            // only null values get no entry, so their footer keeps its placeholder.
            Dictionary<IExportableColumn, (double Average, double Min, double Max, double StandardDeviation)> columnAggregates =
                dataTableToExport.Columns.OfType<DataColumn>()
                    .Where(column => dataMemberNameToColumnDictionary.ContainsKey(column.ColumnName) && itemsToExport.Any(item => item[column.ColumnName] != null && item[column.ColumnName] != DBNull.Value))
                    .Select(column => (dataMemberNameToColumnDictionary[column.ColumnName], itemsToExport.Where(item => item[column.ColumnName] != null && item[column.ColumnName] != DBNull.Value).Select(item => Convert.ToDouble(item[column.ColumnName])).ToList())).ToDictionary(c => c.Item1, c => (c.Item2.Average(), c.Item2.Min(), c.Item2.Max(), MathHelper.StandardDeviation(c.Item2)));

            // Column roles are decided by reference comparison with the columns found earlier,
            // then passed to the per-cell handler as flags.
            gridViewSpreadStreamExport.ElementExportingToDocument += (o, args) => GridViewSpreadStreamExportOnElementExportingToDocument(args, excelFontFamily, args.Column == rhColumn, args.Column == timestampColumn, args.Column == startTimeColumn, exportFormat, columnAggregates);
            gridViewSpreadStreamExport.AsyncExportCompleted += (o, args) => {
                progressIndicator.HideOverlay();

                DatabaseHelper.Record(new Database.Model.AuditLog() {
                    Identifier = TryFindResource(exportFormat == SpreadStreamExportFormat.Csv ? "AuditLog_Data_Exported_CSV" : "AuditLog_Data_Exported_Excel") as string,
                    Username = AuthenticationService.Current.AuthenticatedUsername,
                    CreatedOn = DateTime.UtcNow
                });
            };

            // Footers are shown because the aggregate text is written into them. Group headers are
            // shown because the filter summary is written into the first of them.
            gridViewSpreadStreamExport.RunExportAsync(exportFileName, new TypedSpreadStreamExportRenderer(), new GridViewSpreadStreamExportOptions {
                ShowColumnGroups = true,
                ShowColumnHeaders = true,
                ShowColumnFooters = true,
                ColumnWidth = 150,
                Items = itemsToExport
            });
        }

        /// <summary>
        /// Clears the number format first so each element starts unformatted and only the cases
        /// below assign one.
        /// </summary>
        private void GridViewSpreadStreamExportOnElementExportingToDocument(GridViewSpreadStreamElementExportingEventArgs args, FontFamily excelFontFamily, bool isRhColumn, bool isTimestampColumn, bool isStartTimeColumn, SpreadStreamExportFormat exportFormat, IReadOnlyDictionary<IExportableColumn, (double Average, double Min, double Max, double StandardDeviation)> columnAggregates) {
            args.Style.CellFormat.NumberFormat = null;

            if (args.Element == SpreadStreamExportElement.ColumnGroupHeaderCell || args.Element == SpreadStreamExportElement.HeaderCell) {
                // TextBlock headers are WPF objects tied to the UI thread, so reading their Text
                // is marshalled through the Dispatcher.
                Dispatcher.Invoke(() => {
                    var textBlock = args.Value as System.Windows.Controls.TextBlock;

                    if (textBlock != null) {
                        args.Value = textBlock.Text;
                    }

                    // The first non-empty group header cell receives the wrapped, top-aligned
                    // summary. Every other group header is blanked, so group names do not appear
                    // in the file.
                    if (args.Element == SpreadStreamExportElement.ColumnGroupHeaderCell) {
                        if (!gridViewSpreadStreamExportHeaderCellWritten && (string)args.Value != string.Empty) {
                            gridViewSpreadStreamExportHeaderCellWritten = true;
                            args.Value = gridViewSpreadStreamExportHeaderData;
                            args.Style.CellFormat.WrapText = true;
                            args.Style.VerticalAlignment = SpreadVerticalAlignment.Top;
                        }
                        else {
                            args.Value = string.Empty;
                        }
                    }
                });
            }
            else if (args.Element == SpreadStreamExportElement.FooterCell) {
                // Forces white footers with black text.
                args.Style.Background = Color.FromRgb(255, 255, 255);
                args.Style.Foreground = Color.FromRgb(0, 0, 0);

                if (columnAggregates.ContainsKey(args.Column)) {
                    var (average, min, max, standardDeviation) = columnAggregates[args.Column];

                    // Lines are joined with CRLF inside one wrapped cell. The deviation line is
                    // added only when it is non-zero at three decimals, so 0.0004 is left out.
                    var text = new List<string> {
                        $"{TryFindResource("Label_Graph_Aggregate_Function_Average")}: {FormatFooterCellValue(average, isRhColumn)}",
                        $"{TryFindResource("Label_Graph_Aggregate_Function_Minimum")}: {FormatFooterCellValue(min, isRhColumn)}",
                        $"{TryFindResource("Label_Graph_Aggregate_Function_Maximum")}: {FormatFooterCellValue(max, isRhColumn)}"
                    };

                    if (Math.Round(standardDeviation, 3) != 0) {
                        // The deviation is passed with false, so it is never scaled as a
                        // percentage, even for humidity.
                        text.Add($"{TryFindResource("Label_Graph_Aggregate_Function_Standard_Deviation")}: {FormatFooterCellValue(standardDeviation, false)}");
                    }

                    args.Value = string.Join("\r\n", text);
                    args.Style.CellFormat.WrapText = true;
                }
            }
            else if (args.Element == SpreadStreamExportElement.DataCell) {
                // Switching on the runtime type of the boxed cell value picks the number format
                // for each kind of value.
                dynamic value = args.Value;

                switch (value) {
                    // NaN is left without a number format.
                    case double d when double.IsNaN(d):
                        break;
                    // Integers get a whole-number format.
                    case int _:
                    case long _:
                        args.Style.CellFormat.NumberFormat = "0";
                        break;
                    // Humidity is stored as a percent number. For example, 45.3 becomes the text
                    // "45.3%" (P1 of 0.453, in the current culture's percent style) in CSV, and
                    // the number 0.453 with format 0.0% in Excel. Other doubles show one to three
                    // decimals: 2 gives "2.0" and 1.23456 gives "1.235".
                    case double d:
                        var parsedDouble = d;

                        if (isRhColumn) {
                            if (exportFormat == SpreadStreamExportFormat.Csv) {
                                args.Value = (parsedDouble / 100).ToString("P1");
                            }
                            else {
                                args.Value = parsedDouble / 100;
                                args.Style.CellFormat.NumberFormat = "0.0%";
                            }
                        }
                        else {
                            args.Style.CellFormat.NumberFormat = "0.0##";
                        }
                        break;
                    case string s:
                        // Timestamp and StartTime values arrive as strings. Those that parse are
                        // written as real dates in the renderer's date format, and the rest stay
                        // text.
                        if ((isTimestampColumn || isStartTimeColumn) && DateTime.TryParse(s, out DateTime parsedDateTime)) {
                            args.Value = parsedDateTime;
                            args.Style.CellFormat.NumberFormat = TypedSpreadStreamExportRenderer.ExportDateFormat;
                        }
                        break;
                }
            }

            // Only Excel passes a font, and it is applied at size 9.
            if (excelFontFamily != null) {
                args.Style.FontFamily = excelFontFamily;
                args.Style.FontSize = 9;
            }
        }

        /// <summary>
        /// Humidity is formatted as a percentage, so 45.3 becomes "45.3%". Everything else shows
        /// one to three decimals, so 12 becomes "12.0".
        /// </summary>
        private static string FormatFooterCellValue(double value, bool isRhColumn) {
            if (isRhColumn) {
                return (value / 100).ToString("P1");
            }
            else {
                return value.ToString("0.0##");
            }
        }

        /// <summary>
        /// Renders the visible columns, in display order, to a PDF at the given path. If any alert
        /// or fault column is visible, every alert and fault column is included. Column data and
        /// resource text are read on the UI thread before rendering and writing move to a worker
        /// thread.
        /// </summary>
        public async Task ExportToPDF(string exportFileName, System.Data.DataTable dataTableToExport, IList<string> dataFiltersApplied) {
            var progressIndicator = new LorledorProgressBar { ProgressLabel = TryFindResource("Label_Pdf_Export_Progress") as string, ProgressBar = { IsIndeterminate = true } };
            progressIndicator.ShowOverlay();

            var isAnyStatusColumnVisible = DataTableGridView.Columns.Cast<GridViewBoundColumnBase>().Any(gridViewBoundColumnBase => gridViewBoundColumnBase.IsVisible && (gridViewBoundColumnBase.DataMemberBinding.Path.Path.StartsWith("IsAlert") || gridViewBoundColumnBase.DataMemberBinding.Path.Path.StartsWith("IsFault")));
            var sampleDataReportColumns = DataTableGridView.Columns.Cast<GridViewBoundColumnBase>()
               .Where(gridViewBoundColumnBase => gridViewBoundColumnBase.IsVisible || (isAnyStatusColumnVisible && (gridViewBoundColumnBase.DataMemberBinding.Path.Path.StartsWith("IsAlert") || gridViewBoundColumnBase.DataMemberBinding.Path.Path.StartsWith("IsFault")))).OrderBy(gridViewBoundColumnBase => gridViewBoundColumnBase.DisplayIndex).Select(gridViewBoundColumnBase => new SampleDataReportColumn {
                   Header = ((gridViewBoundColumnBase.Header as System.Windows.Controls.TextBlock)?.Text) ?? gridViewBoundColumnBase.Header.ToString(),
                   DataFormatString = gridViewBoundColumnBase.DataFormatString,
                   DataMemberBindingPath = gridViewBoundColumnBase.DataMemberBinding.Path.Path
               }).ToList();

            // Resolved here because TryFindResource belongs to this control and is called before
            // the work leaves the UI thread.
            var auditIdentifier = TryFindResource("AuditLog_Data_Exported_PDF") as string;

            await Task.Run(() => {
                // FileMode.Create overwrites an existing file at that path.
                using (var outStream = File.Open(exportFileName, FileMode.Create)) {
                    var instanceReportSource = new InstanceReportSource {
                        ReportDocument = new SampleDataReport(sampleDataReportColumns, dataFiltersApplied) {
                            DataSource = dataTableToExport
                        }
                    };

                    // The whole PDF is rendered in memory and then written in a single call. The
                    // audit entry is recorded only after the file has been written.
                    var renderingResult = new ReportProcessor().RenderReport("PDF", instanceReportSource, null);
                    outStream.Write(renderingResult.DocumentBytes, 0, renderingResult.DocumentBytes.Length);
                }
                DatabaseHelper.Record(new Database.Model.AuditLog() {
                    Identifier = auditIdentifier,
                    Username = AuthenticationService.Current.AuthenticatedUsername,
                    CreatedOn = DateTime.UtcNow
                });
            });

            // Hidden only after the background render, the write and the audit entry have all
            // completed.
            progressIndicator.HideOverlay();
        }
    }
}
