/*
 * Edits the filter and column settings of the database data table entity supplied as DataContext,
 * using a set of filter selectors and column selectors. When the DataContext changes, it loads
 * option lists from the database on a worker thread, binds each selector to its list, and
 * re-selects the items named in the entity's comma-separated fields. Selection changes and the
 * Apply button both run ApplySettings, which writes the selections back into those CSV fields,
 * converts the dates to UTC and recomputes a SHA-256 hash of the JSON-serialized entity. Comparing
 * that hash with the last-saved hash gives UnsavedChanges. IsEnabled also acts as a guard: while
 * it is false, selection changes are not applied.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Telerik.Windows.Controls;
using Telerik.Windows.Data;
using QuaveTix.Fonts;
using QuaveTix.Helpers;
using QuaveTix.Settings;
using QuaveTix.ValueConverters;
using QuaveTix.ViewModels;
using QuaveTix.ViewModels.DataTables;
using Database.Model;
using Microsoft.EntityFrameworkCore;
using Newtonsoft.Json;

namespace QuaveTix.Views.Data.DataTable
{
    /// <summary>
    /// Interaction logic for EditDataTableControl.xaml
    /// </summary>
    public partial class EditDataTableControl : UserControl, INotifyPropertyChanged
    {
        /// <summary>
        /// Null whenever DataContext is not a Database.Model.DataTable, so the methods that read it
        /// check for null before touching the entity.
        /// </summary>
        private Database.Model.DataTable DataTable => DataContext as Database.Model.DataTable;
        /// <summary>
        /// Backing field for CurrentDataTableHash; null until the first ApplySettings or while
        /// there is no data table.
        /// </summary>
        private string _currentDataTableHash;

        /// <summary>
        /// Hash of the entity as of the latest ApplySettings call; only this control sets it,
        /// through the private setter.
        /// </summary>
        public string CurrentDataTableHash
        {
            get { return _currentDataTableHash; }
            private set
            {
                // Ordinal comparison returns early when the value is unchanged, including when
                // both are null, so no change notifications are raised for a no-op assignment.
                if (string.Equals(_currentDataTableHash, value, StringComparison.Ordinal))
                {
                    return;
                }

                var oldHash = _currentDataTableHash;
                // UnsavedChanges is computed from both hashes, so its value is read before the
                // field changes to give the notification a correct before and after pair.
                var oldUnsavedChanges = UnsavedChanges;
                _currentDataTableHash = value;
                OnPropertyChanged(nameof(UnsavedChanges), oldUnsavedChanges, UnsavedChanges);
                OnPropertyChanged(nameof(CurrentDataTableHash), oldHash, _currentDataTableHash);
            }
        }

        private string _lastSavedDataTableHash;

        /// <summary>
        /// Baseline hash for UnsavedChanges; assigning it the value of CurrentDataTableHash makes
        /// UnsavedChanges false.
        /// </summary>
        public string LastSavedDataTableHash
        {
            get { return _lastSavedDataTableHash; }
            set
            {
                // Same early return as the CurrentDataTableHash setter, so repeated assignments of
                // the same hash raise nothing.
                if (string.Equals(_lastSavedDataTableHash, value, StringComparison.Ordinal))
                {
                    return;
                }

                var oldHash = _lastSavedDataTableHash;
                // Captured before assignment so the UnsavedChanges notification carries its old
                // value; the notification for the dependent property is raised first, then the one
                // for the hash itself.
                var oldUnsavedChanges = UnsavedChanges;
                _lastSavedDataTableHash = value;
                OnPropertyChanged(nameof(UnsavedChanges), oldUnsavedChanges, UnsavedChanges);
                OnPropertyChanged(nameof(LastSavedDataTableHash), oldHash, _lastSavedDataTableHash);
            }
        }
        /// <summary>
        /// False with no DataContext; otherwise true when the two hashes differ. For example, right
        /// after loading both hold the same hash, so it is false; once a selection change makes
        /// ApplySettings produce a different hash, it becomes true.
        /// </summary>
        public bool UnsavedChanges => DataContext != null && CurrentDataTableHash != LastSavedDataTableHash;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Wires the control so that any selector edit is applied to the entity immediately, and so
        /// that loading starts whenever a new entity is set as DataContext.
        /// </summary>
        public EditDataTableControl()
        {
            InitializeComponent();
            DataContextChanged += OnDataContextChanged;
            // Every filter and column selector, including both unit selectors, routes grid
            // selection changes to DataTable_OnChanged, which writes them into the entity without
            // reloading the view.
            foreach (var selector in new[]
            {
                FilterSelectorModels, FilterSelectorInstruments, FilterSelectorGroups, FilterSelectorLocations,
                FilterSelectorPresets, FilterSelectorSamplePlans, FilterSelectorCertifications, FilterSelectorUsers,
                FilterSelectorDataTags, FilterSelectorAlerts, FilterSelectorFaults,
                ColumnSelectorParticleSizes, ColumnSelectorEnvironmentals, ColumnSelectorInstrument,
                ColumnSelectorSampleSettings, ColumnSelectorAlerts, ColumnSelectorFaults, ColumnSelectorIndoorAirQuality,
                ColumnSelectorDataTags, ColumnSelectorAirUnits, ColumnSelectorLiquidUnits
            })
            {
                selector.AvailableItemsGridView.SelectionChanged += DataTable_OnChanged;
            }

            // The two unit grids get a second handler that keeps at least one unit selected across
            // both grids.
            ColumnSelectorAirUnits.AvailableItemsGridView.SelectionChanged += ColumnSelectorUnits_OnSelectionChanged;
            ColumnSelectorLiquidUnits.AvailableItemsGridView.SelectionChanged += ColumnSelectorUnits_OnSelectionChanged;
        }

        /// <summary>
        /// Runs on every selection change in either unit grid. If the user clears the last selected
        /// unit in both grids, the first air unit is selected again; after loading that is the
        /// "Air_raw" item at the top of the air unit list.
        /// </summary>
        private void ColumnSelectorUnits_OnSelectionChanged(object sender, SelectionChangeEventArgs e)
        {
            // Ensure one unit is selected
            if (ColumnSelectorAirUnits.SelectedColumnSelectionItems.Any() == false &&
                ColumnSelectorLiquidUnits.SelectedColumnSelectionItems.Any() == false)
            {
                // First() needs at least one available air unit; after loading, the list always
                // holds the four air unit items.
                ColumnSelectorAirUnits.AvailableItemsGridView.SelectedItems
                    .Add(ColumnSelectorAirUnits.AvailableColumnSelectionItems.First());
            }
        }

        /// <summary>
        /// Returns a fingerprint of the whole entity, or null when there is none. Because every
        /// serialized property goes into the hash, a change to any of them, not only the ones
        /// edited here, makes it differ.
        /// </summary>
        protected string GetDataHash()
        {
            if (DataTable == null)
            {
                return null;
            }

            // The entity is serialized with Newtonsoft.Json default settings and hashed as UTF-8
            // bytes.
            var dataTableBytes = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(DataTable));
            using (var sha256 = new SHA256CryptoServiceProvider())
            {
                // The 32 hash bytes are decoded as UTF-8 text to get a string; the result is not
                // meant for display, and this control only compares it with the other hash.
                return Encoding.UTF8.GetString(sha256.ComputeHash(dataTableBytes));
            }
        }

        /// <summary>
        /// Rebuilds every selector for the new entity. Database queries run on a worker thread,
        /// then everything that touches controls or the entity runs on the UI thread after the
        /// await. The method ends by applying the restored settings and taking the resulting hash
        /// as the saved baseline.
        /// </summary>
        private async void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // A cleared or non-matching DataContext leaves the selectors as they are and does not
            // disable the control.
            if (DataTable == null)
            {
                return;
            }

            // While disabled, DataTable_OnChanged ignores the SelectionChanged events raised as
            // saved selections are re-added below, so the entity is not rewritten from
            // half-restored selections.
            IsEnabled = false;

            // Declared outside Task.Run so the worker lambda can fill them and the UI-thread code
            // after the await can bind them.
            ObservableCollection<ColumnSelectionItem> particleSizes = null;
            ObservableCollection<ColumnSelectionItem> environmentals = null;
            ObservableCollection<ColumnSelectionItem> models = null;
            ObservableCollection<ColumnSelectionItem> instruments = null;
            ObservableCollection<ColumnSelectionItem> groups = null;
            ObservableCollection<ColumnSelectionItem> locations = null;
            ObservableCollection<ColumnSelectionItem> presets = null;
            ObservableCollection<ColumnSelectionItem> samplePlans = null;
            ObservableCollection<ColumnSelectionItem> certifications = null;
            ObservableCollection<ColumnSelectionItem> users = null;
            ObservableCollection<ColumnSelectionItem> tagsForDataFilters = null;
            ObservableCollection<ColumnSelectionItem> tagsForColumnSelection = null;
            // Both flags start true and are overwritten inside the worker task before they are
            // read.
            var anyLiquidParticleCounters = true;
            var anyGalriNorParticleCounters = true;

            // Load data first because it may take a second
            await Task.Run(() =>
            {
                // A fresh context per load, disposed when the worker lambda ends.
                using var configDbContext = new ConfigDbContext();
                // Channels are split by IsParticleChannel: particle channels become particle-size
                // columns, and the rest become environmental columns whose SystemName is the raw
                // label while the display name is converted for showing.
                var channels = DatabaseHelper.GetDistinctChannels();
                
                particleSizes = new ObservableCollection<ColumnSelectionItem>(channels.Where(channel => channel.IsParticleChannel).Select(channel => new ColumnSelectionItem(channel)));
                environmentals = new ObservableCollection<ColumnSelectionItem>(channels.Where(channel => channel.IsParticleChannel == false).Select(channel => new ColumnSelectionItem()
                {
                    DisplayName = AnalogChannelNameToFriendlyName.Convert(channel.Label),
                    SystemName = channel.Label
                }));

                // Only instruments with at least one sample are offered. They are read without
                // change tracking because the entities are never saved from here.
                var instrumentsUsed = configDbContext.Instruments.AsNoTracking().Where(instrument => instrument.Samples.Any()).ToList();

                // Model names are made distinct, nulls are removed and the rest sorted before each
                // becomes an item.
                models = new ObservableCollection<ColumnSelectionItem>(instrumentsUsed.Select(instrument => instrument.ModelName).Distinct().ToList()
                    .Where(i => i != null).OrderBy(i => i)
                    .Select(i => new ColumnSelectionItem(i)));
                // Instrument items keep the instrument ID as SystemName, so InstrumentsCsv stores
                // IDs while the grid shows the instrument's string form, sorted by that text.
                instruments = new ObservableCollection<ColumnSelectionItem>(instrumentsUsed.Select(instrument => new ColumnSelectionItem()
                {
                    DisplayName = instrument.ToString(), SystemName = instrument.InstrumentId.ToString()
                }).OrderBy(instrument => instrument.DisplayName));
                // Select and Distinct run as part of the database query; the null filter and
                // sorting run in memory after ToList. The same pattern builds the location,
                // preset, sample plan, certification and user lists.
                groups = new ObservableCollection<ColumnSelectionItem>(configDbContext.Samples.Select(sample => sample.GroupName).Distinct().ToList()
                    .Where(i => i != null).OrderBy(i => i).ToList()
                    .Select(group => new ColumnSelectionItem(group)));
                locations = new ObservableCollection<ColumnSelectionItem>(configDbContext.Samples.Select(sample => sample.LocationName).Distinct().ToList()
                    .Where(i => i != null).OrderBy(i => i).ToList()
                    .Select(location => new ColumnSelectionItem(location)));
                presets = new ObservableCollection<ColumnSelectionItem>(configDbContext.Samples.Select(sample => sample.PresetName).Distinct().ToList()
                    .Where(i => i != null).OrderBy(i => i).ToList()
                    .Select(preset => new ColumnSelectionItem(preset)));
                samplePlans = new ObservableCollection<ColumnSelectionItem>(configDbContext.Samples.Select(sample => sample.RecipeName).Distinct().ToList()
                    .Where(i => i != null).OrderBy(i => i).ToList()
                    .Select(samplePlan => new ColumnSelectionItem(samplePlan)));
                certifications = new ObservableCollection<ColumnSelectionItem>(configDbContext.Samples.Select(sample => sample.CertificationName).Distinct().ToList()
                    .Where(i => i != null).OrderBy(i => i).ToList()
                    .Select(certification => new ColumnSelectionItem(certification)));
                users = new ObservableCollection<ColumnSelectionItem>(configDbContext.Samples.Select(sample => sample.UserName).Distinct().ToList()
                    .Where(i => i != null).OrderBy(i => i).ToList()
                    .Select(user => new ColumnSelectionItem(user)));

                // Filter items and column items for tags are kept separate because they store
                // different SystemNames: "Tag" or the tag name for filters, and "DataTag" or
                // "DataTag:<name>" for columns.
                tagsForDataFilters = new ObservableCollection<ColumnSelectionItem>();
                tagsForColumnSelection = new ObservableCollection<ColumnSelectionItem>();
                // The general Tag option appears only when some sample has a non-empty Tag or a
                // sample data tag named "Tag" exists.
                if (configDbContext.Samples.Any(sample => sample.Tag != null && sample.Tag != string.Empty) || configDbContext.SampleDataTags.Any(sdt => sdt.Name == "Tag"))
                {
                    // Resource lookup on this control must run on the UI thread, so the worker
                    // thread marshals it through Dispatcher.Invoke.
                    tagsForDataFilters.Add(new ColumnSelectionItem()
                    {
                        DisplayName = Dispatcher.Invoke(() => (string) TryFindResource("Data_Table_Tag")),
                        SystemName = "Tag"
                    });
                    tagsForColumnSelection.Add(new ColumnSelectionItem()
                    {
                        DisplayName = Dispatcher.Invoke(() => (string) TryFindResource("Data_Table_Tag")),
                        SystemName = nameof(DataTableColumnSelection.DataTag)
                    });
                }

                // The tag names come from the sibling ViewDataTableControl, so this control must
                // sit inside a DataTablePanel. The visual tree is walked on the UI thread.
                foreach (var distinctDataTagName in Dispatcher.Invoke(() => this.ParentOfType<DataTablePanel>().ViewDataTableControl.DistinctDataTagNames))
                {
                    tagsForDataFilters.Add(new ColumnSelectionItem(distinctDataTagName));
                    // Column names use the form "DataTag:<name>" with commas removed, because
                    // VisibleColumnsCsv is split on commas. For example, a tag "Lot, A" becomes
                    // "DataTag:Lot A".
                    tagsForColumnSelection.Add(new ColumnSelectionItem()
                    {
                        DisplayName = distinctDataTagName,
                        SystemName = $"{nameof(DataTableColumnSelection.DataTag)}:{distinctDataTagName.Replace(",",string.Empty)}"
                    });
                }

                // The liquid check looks at all instruments, whether or not they have samples,
                // whereas the next check looks only at models of instruments with samples.
                anyLiquidParticleCounters = configDbContext.Instruments.Any(instrument => instrument.IsLiquidParticleCounter);
                // Compares the model items' DisplayName with the two listed model names exactly;
                // the result gates the analog alert filters and columns.
                anyGalriNorParticleCounters = models.Any(model => model.DisplayName == "GalriNor3" || model.DisplayName == "GalriNor50");

                // Populate Location Filter subtext
                var locationGroupsDictionary = configDbContext.Samples.Select(sample => new
                    {LocationName = sample.LocationName, GroupName = sample.GroupName}).Distinct().ToList().Where(d => d.LocationName != null).GroupBy(d => d.LocationName).ToDictionary(grouping => grouping.Key, grouping => grouping.Select(d => d.GroupName).Where(groupName => !string.IsNullOrWhiteSpace(groupName)).ToList());
                // The dictionary maps each location to the non-blank group names that samples at
                // that location used. Locations with no such group get no FilterText.
                foreach (var column in locations)
                {
                    if (locationGroupsDictionary.ContainsKey(column.DisplayName) && locationGroupsDictionary[column.DisplayName].Any())
                    {
                        // Each group name is wrapped as "}name{" and the pieces are joined with
                        // commas; for example, groups A and B give "}A{,}B{".
                        column.FilterText = string.Join(",", locationGroupsDictionary[column.DisplayName].Select(groupName => $"}}{groupName}{{"));
                    }
                }
            });

            // Each filter follows the same restore pattern: bind the list, then select every item
            // whose SystemName matches a CSV entry. Entries are matched exactly and
            // case-sensitively without trimming, so a stored "A, B" finds "A" but not " B";
            // unmatched entries are skipped and disappear when ApplySettings rewrites the CSV.
            FilterSelectorModels.DataContext = models;
            if (string.IsNullOrWhiteSpace(DataTable.ModelsCsv) == false)
            {
                foreach (var modelString in DataTable.ModelsCsv.Split(','))
                {
                    var model = models.FirstOrDefault(i => i.SystemName == modelString);
                    if (model != null)
                    {
                        FilterSelectorModels.AvailableItemsGridView.SelectedItems.Add(model);
                    }
                }
            }

            // InstrumentsCsv entries are compared against the instrument ID strings set as
            // SystemName during loading.
            FilterSelectorInstruments.DataContext = instruments;
            if (string.IsNullOrWhiteSpace(DataTable.InstrumentsCsv) == false)
            {
                foreach (var instrumentString in DataTable.InstrumentsCsv.Split(','))
                {
                    var instrument = instruments.FirstOrDefault(i => i.SystemName == instrumentString);
                    if (instrument != null)
                    {
                        FilterSelectorInstruments.AvailableItemsGridView.SelectedItems.Add(instrument);
                    }
                }
            }

            FilterSelectorGroups.DataContext = groups;
            if (string.IsNullOrWhiteSpace(DataTable.GroupsCsv) == false)
            {
                foreach (var groupString in DataTable.GroupsCsv.Split(','))
                {
                    var group = groups.FirstOrDefault(i => i.SystemName == groupString);
                    if (group != null)
                    {
                        FilterSelectorGroups.AvailableItemsGridView.SelectedItems.Add(group);
                    }
                }
            }

            FilterSelectorLocations.DataContext = locations;
            if (string.IsNullOrWhiteSpace(DataTable.LocationsCsv) == false)
            {
                foreach (var locationString in DataTable.LocationsCsv.Split(','))
                {
                    var location = locations.FirstOrDefault(i => i.SystemName == locationString);
                    if (location != null)
                    {
                        FilterSelectorLocations.AvailableItemsGridView.SelectedItems.Add(location);
                    }
                }
            }

            FilterSelectorPresets.DataContext = presets;
            if (string.IsNullOrWhiteSpace(DataTable.PresetsCsv) == false)
            {
                foreach (var presetString in DataTable.PresetsCsv.Split(','))
                {
                    var preset = presets.FirstOrDefault(i => i.SystemName == presetString);
                    if (preset != null)
                    {
                        FilterSelectorPresets.AvailableItemsGridView.SelectedItems.Add(preset);
                    }
                }
            }

            FilterSelectorSamplePlans.DataContext = samplePlans;
            if (string.IsNullOrWhiteSpace(DataTable.SamplePlansCsv) == false)
            {
                foreach (var samplePlanString in DataTable.SamplePlansCsv.Split(','))
                {
                    var samplePlan = samplePlans.FirstOrDefault(i => i.SystemName == samplePlanString);
                    if (samplePlan != null)
                    {
                        FilterSelectorSamplePlans.AvailableItemsGridView.SelectedItems.Add(samplePlan);
                    }
                }
            }

            FilterSelectorCertifications.DataContext = certifications;
            if (string.IsNullOrWhiteSpace(DataTable.CertificationsCsv) == false)
            {
                foreach (var certificationString in DataTable.CertificationsCsv.Split(','))
                {
                    var certification = certifications.FirstOrDefault(i => i.SystemName == certificationString);
                    if (certification != null)
                    {
                        FilterSelectorCertifications.AvailableItemsGridView.SelectedItems.Add(certification);
                    }
                }
            }

            FilterSelectorUsers.DataContext = users;
            if (string.IsNullOrWhiteSpace(DataTable.UsersCsv) == false)
            {
                foreach (var userString in DataTable.UsersCsv.Split(','))
                {
                    var user = users.FirstOrDefault(i => i.SystemName == userString);
                    if (user != null)
                    {
                        FilterSelectorUsers.AvailableItemsGridView.SelectedItems.Add(user);
                    }
                }
            }

            // Tag filter entries match either "Tag" or a plain data tag name, as built in the
            // worker task.
            FilterSelectorDataTags.DataContext = tagsForDataFilters;
            if (string.IsNullOrWhiteSpace(DataTable.TagsCsv) == false)
            {
                foreach (var tagString in DataTable.TagsCsv.Split(','))
                {
                    var tag = tagsForDataFilters.FirstOrDefault(i => i.SystemName == tagString);
                    if (tag != null)
                    {
                        FilterSelectorDataTags.AvailableItemsGridView.SelectedItems.Add(tag);
                    }
                }
            }
            
            // Alerts & Faults Filters
            var alerts = new ObservableCollection<ColumnSelectionItem>()
            {
                new ColumnSelectionItem()
                {
                    // These SystemNames are the strings stored in AlertsCsv for alert filters.
                    DisplayName = (string) TryFindResource("Label_IsAlertAlarm"),
                    SystemName = "IsAlertAlarm"
                },
                new ColumnSelectionItem()
                {
                    DisplayName = (string) TryFindResource("Label_IsAlertWarning"),
                    SystemName = "IsAlertWarning"
                },
            };
            // Analog alert filters are offered only when an GalriNor3 or GalriNor50 has samples.
            // Otherwise saved analog entries are not re-selected and disappear on the next apply.
            if (anyGalriNorParticleCounters)
            {
                alerts.Add(new ColumnSelectionItem()
                {
                    DisplayName = (string) TryFindResource("Label_IsAlertAnalogAlarm"),
                    SystemName = "IsAlertAnalogAlarm"
                });
                alerts.Add(new ColumnSelectionItem()
                {
                    DisplayName = (string) TryFindResource("Label_IsAlertAnalogWarning"),
                    SystemName = "IsAlertAnalogWarning"
                });
            }
            
            // Fault filters share AlertsCsv with alert filters, so their SystemNames must not
            // collide with the alert names.
            var faults = new ObservableCollection<ColumnSelectionItem>()
            {
                new ColumnSelectionItem()
                {
                    DisplayName = (string) TryFindResource("Label_IsFaultFlow"),
                    SystemName = "IsFaultFlow"
                },
                new ColumnSelectionItem()
                {
                    DisplayName = (string) TryFindResource("Label_IsFaultLaser"),
                    SystemName = "IsFaultLaser"
                },
                new ColumnSelectionItem()
                {
                    DisplayName = (string) TryFindResource("Label_IsFaultService"),
                    SystemName = "IsFaultService"
                },
            };

            FilterSelectorAlerts.DataContext = alerts;
            FilterSelectorFaults.DataContext = faults;

            // Each AlertsCsv entry is checked against both lists because ApplySettings joins
            // alerts and faults into that one field. For example, "IsAlertAlarm,IsFaultLaser"
            // selects one item in each selector.
            if (string.IsNullOrWhiteSpace(DataTable.AlertsCsv) == false)
            {
                foreach (var alertString in DataTable.AlertsCsv.Split(','))
                {
                    var alert = alerts.FirstOrDefault(i => i.SystemName == alertString);
                    if (alert != null)
                    {
                        FilterSelectorAlerts.AvailableItemsGridView.SelectedItems.Add(alert);
                    }

                    var fault = faults.FirstOrDefault(i => i.SystemName == alertString);
                    if (fault != null)
                    {
                        FilterSelectorFaults.AvailableItemsGridView.SelectedItems.Add(fault);
                    }
                }
            }
            
            // Column Selection Panel
            ColumnSelectorParticleSizes.DataContext = particleSizes;
            ColumnSelectorEnvironmentals.DataContext = environmentals;
            // VisibleColumnsCsv holds the columns of every column selector; each section below
            // splits it again and selects only the names in its own list.
            if (string.IsNullOrWhiteSpace(DataTable.VisibleColumnsCsv) == false)
            {
                foreach (var visibleColumn in DataTable.VisibleColumnsCsv.Split(','))
                {
                    var particleSizeToSelect =
                        particleSizes.FirstOrDefault(c => c.SystemName == visibleColumn);
                    if (particleSizeToSelect != null)
                    {
                        ColumnSelectorParticleSizes.AvailableItemsGridView.SelectedItems.Add(particleSizeToSelect);
                    }

                    var environmentalToSelect = environmentals.FirstOrDefault(c => c.SystemName == visibleColumn);
                    if (environmentalToSelect != null)
                    {
                        ColumnSelectorEnvironmentals.AvailableItemsGridView.SelectedItems.Add(environmentalToSelect);
                    }
                }
            }
            
            // SystemNames come from nameof on DataTableColumnSelection members, so renaming one of
            // those members changes the stored string, and tables saved under the old name would
            // no longer re-select that column.
            var instrumentInfoColumns = new ObservableCollection<ColumnSelectionItem>(){
                new ColumnSelectionItem(){DisplayName = (string)TryFindResource("Label_Model"), SystemName = nameof(DataTableColumnSelection.Model)},
                new ColumnSelectionItem(){DisplayName = (string)TryFindResource("Label_Serial_Number"), SystemName = nameof(DataTableColumnSelection.SerialNumber)},
                new ColumnSelectionItem(){DisplayName = (string)TryFindResource("Label_Name"), SystemName = nameof(DataTableColumnSelection.Name)},
                new ColumnSelectionItem(){DisplayName = (string)TryFindResource("Label_Group"), SystemName = nameof(DataTableColumnSelection.Group)},
                new ColumnSelectionItem(){DisplayName = (string)TryFindResource("Header_Location"), SystemName = nameof(DataTableColumnSelection.Location)},
                new ColumnSelectionItem(){DisplayName = (string)TryFindResource("Header_Routine"), SystemName = nameof(DataTableColumnSelection.SamplePlan)},
                new ColumnSelectionItem(){DisplayName = (string)TryFindResource("Data_Table_PresetCertification"), SystemName = nameof(DataTableColumnSelection.Certification)},
                new ColumnSelectionItem(){DisplayName = (string)TryFindResource("Header_User"), SystemName = nameof(DataTableColumnSelection.Username)},
            };
            // Restores instrument info columns from VisibleColumnsCsv by exact SystemName match.
            ColumnSelectorInstrument.DataContext = instrumentInfoColumns;
            if (string.IsNullOrWhiteSpace(DataTable.VisibleColumnsCsv) == false)
            {
                foreach (var visibleColumn in DataTable.VisibleColumnsCsv.Split(','))
                {
                    var instrumentInfoToSelect =
                        instrumentInfoColumns.FirstOrDefault(c => c.SystemName == visibleColumn);
                    if (instrumentInfoToSelect != null)
                    {
                        ColumnSelectorInstrument.AvailableItemsGridView.SelectedItems.Add(instrumentInfoToSelect);
                    }
                }
            }

            // Sample settings columns, one for sample time and one per volume unit, each stored
            // under its DataTableColumnSelection member name.
            var sampleSettings = new ObservableCollection<ColumnSelectionItem>()
            {
                new ColumnSelectionItem()
                {
                    DisplayName = (string) TryFindResource("Label_Sample_Time"),
                    SystemName = nameof(DataTableColumnSelection.SampleTime)
                },
                new ColumnSelectionItem()
                {
                    DisplayName = (string) TryFindResource("Data_Table_Sample_Volume_FT3"),
                    SystemName = nameof(DataTableColumnSelection.SampleVolumeFT3)
                },
                new ColumnSelectionItem()
                {
                    DisplayName = (string) TryFindResource("Data_Table_Sample_Volume_M3"),
                    SystemName = nameof(DataTableColumnSelection.SampleVolumeM3)
                },
                new ColumnSelectionItem()
                {
                    DisplayName = (string) TryFindResource("Data_Table_Sample_Volume_L"),
                    SystemName = nameof(DataTableColumnSelection.SampleVolumeL)
                },
                new ColumnSelectionItem()
                {
                    DisplayName = (string) TryFindResource("Data_Table_Sample_Volume_ML"),
                    SystemName = nameof(DataTableColumnSelection.SampleVolumeML)
                },
            };
            // Restores sample settings columns from VisibleColumnsCsv in the same way as the other
            // column groups.
            ColumnSelectorSampleSettings.DataContext = sampleSettings;
            if (string.IsNullOrWhiteSpace(DataTable.VisibleColumnsCsv) == false)
            {
                foreach (var visibleColumn in DataTable.VisibleColumnsCsv.Split(','))
                {
                    var sampleSettingToSelect =
                        sampleSettings.FirstOrDefault(c => c.SystemName == visibleColumn);
                    if (sampleSettingToSelect != null)
                    {
                        ColumnSelectorSampleSettings.AvailableItemsGridView.SelectedItems.Add(sampleSettingToSelect);
                    }
                }
            }

            // Alert column names use DataTableColumnSelection members, unlike the alert filters,
            // which use the IsAlert strings.
            var alertColumns = new ObservableCollection<ColumnSelectionItem>()
            {
                new ColumnSelectionItem()
                {
                    DisplayName = (string) TryFindResource("Label_IsAlertAlarm"),
                    SystemName = nameof(DataTableColumnSelection.Alarm)
                },
                new ColumnSelectionItem()
                {
                    DisplayName = (string) TryFindResource("Label_IsAlertWarning"),
                    SystemName = nameof(DataTableColumnSelection.Warning)
                },
            };
            // Same model condition as the alert filters, so the analog alarm and warning columns
            // are offered only in that case.
            if (anyGalriNorParticleCounters)
            {
                alertColumns.Add(new ColumnSelectionItem()
                {
                    DisplayName = (string) TryFindResource("Label_IsAlertAnalogAlarm"),
                    SystemName = nameof(DataTableColumnSelection.AnalogAlarm)
                });
                alertColumns.Add(new ColumnSelectionItem()
                {
                    DisplayName = (string) TryFindResource("Label_IsAlertAnalogWarning"),
                    SystemName = nameof(DataTableColumnSelection.AnalogWarning)
                });
            }

            ColumnSelectorAlerts.DataContext = alertColumns;
            if (string.IsNullOrWhiteSpace(DataTable.VisibleColumnsCsv) == false)
            {
                foreach (var visibleColumn in DataTable.VisibleColumnsCsv.Split(','))
                {
                    var alertToSelect =
                        alertColumns.FirstOrDefault(c => c.SystemName == visibleColumn);
                    if (alertToSelect != null)
                    {
                        ColumnSelectorAlerts.AvailableItemsGridView.SelectedItems.Add(alertToSelect);
                    }
                }
            }

            // Fault columns, stored in VisibleColumnsCsv under DataTableColumnSelection member
            // names.
            var faultColumns = new ObservableCollection<ColumnSelectionItem>()
            {
                new ColumnSelectionItem()
                {
                    DisplayName = (string) TryFindResource("Label_IsFaultFlow"),
                    SystemName = nameof(DataTableColumnSelection.FlowFault)
                },
                new ColumnSelectionItem()
                {
                    DisplayName = (string) TryFindResource("Label_IsFaultLaser"),
                    SystemName = nameof(DataTableColumnSelection.LaserFault)
                },
                new ColumnSelectionItem()
                {
                    DisplayName = (string) TryFindResource("Label_IsFaultService"),
                    SystemName = nameof(DataTableColumnSelection.ServiceFault)
                },
            };
            // Restores fault columns from VisibleColumnsCsv by exact match.
            ColumnSelectorFaults.DataContext = faultColumns;
            if (string.IsNullOrWhiteSpace(DataTable.VisibleColumnsCsv) == false)
            {
                foreach (var visibleColumn in DataTable.VisibleColumnsCsv.Split(','))
                {
                    var faultToSelect =
                        faultColumns.FirstOrDefault(c => c.SystemName == visibleColumn);
                    if (faultToSelect != null)
                    {
                        ColumnSelectorFaults.AvailableItemsGridView.SelectedItems.Add(faultToSelect);
                    }
                }
            }

            // IAQ columns are offered only when the IAQ calculations setting is on.
            if (SettingsService.Current.IsIAQCalculationsEnabled)
            {
                var iaqColumns = new ObservableCollection<ColumnSelectionItem>()
                {
                    new ColumnSelectionItem()
                    {
                        DisplayName = (string) TryFindResource("Label_Unit_MicrogramsPerCubicMeter"),
                        SystemName = nameof(DataTableColumnSelection.IaqUgPerM3)
                    },
                    new ColumnSelectionItem()
                    {
                        DisplayName = (string) TryFindResource("Label_IAQ_Particulate_Matter"),
                        SystemName = nameof(DataTableColumnSelection.IaqPM)
                    },
                    new ColumnSelectionItem()
                    {
                        DisplayName = (string) TryFindResource("Label_IAQ_Total_Particulate_Matter"),
                        SystemName = nameof(DataTableColumnSelection.IaqTPM)
                    },
                    new ColumnSelectionItem()
                    {
                        DisplayName = (string) TryFindResource("Label_Particle_Density"),
                        SystemName = nameof(DataTableColumnSelection.IaqParticleDensityGPerML)
                    },
                };

                // IAQ
                ColumnSelectorIndoorAirQuality.DataContext = iaqColumns;
                if (string.IsNullOrWhiteSpace(DataTable.VisibleColumnsCsv) == false)
                {
                    foreach (var visibleColumn in DataTable.VisibleColumnsCsv.Split(','))
                    {
                        var iaqToSelect =
                            iaqColumns.FirstOrDefault(c => c.SystemName == visibleColumn);
                        if (iaqToSelect != null)
                        {
                            ColumnSelectorIndoorAirQuality.AvailableItemsGridView.SelectedItems.Add(iaqToSelect);
                        }
                    }
                }
            }
            else
            {
                // With the setting off, the selector gets an empty list, so saved IAQ columns are
                // not re-selected and are left out of VisibleColumnsCsv on the next apply.
                ColumnSelectorIndoorAirQuality.DataContext = new ObservableCollection<ColumnSelectionItem>();
            }

            // Data Tags
            ColumnSelectorDataTags.DataContext = tagsForColumnSelection;
            // Column entries here match "DataTag" or "DataTag:<name>" with commas already stripped
            // from the name.
            if (string.IsNullOrWhiteSpace(DataTable.VisibleColumnsCsv) == false)
            {
                foreach (var visibleColumn in DataTable.VisibleColumnsCsv.Split(','))
                {
                    var dataTagToSelect =
                        tagsForColumnSelection.FirstOrDefault(c => c.SystemName == visibleColumn);
                    if (dataTagToSelect != null)
                    {
                        ColumnSelectorDataTags.AvailableItemsGridView.SelectedItems.Add(dataTagToSelect);
                    }
                }
            }

            // Air unit SystemNames are stored in UnitsCsv; the first item, "Air_raw", is the
            // fallback whenever no unit is selected.
            var airUnits = new ObservableCollection<ColumnSelectionItem>()
            {
                new ColumnSelectionItem()
                {
                    DisplayName = (string) TryFindResource("Label_Raw"),
                    SystemName = "Air_raw"
                },
                new ColumnSelectionItem()
                {
                    DisplayName = (string) TryFindResource("Label_Unit_FeetCubed"),
                    SystemName = "Air_ft³"
                },
                new ColumnSelectionItem()
                {
                    DisplayName = (string) TryFindResource("Label_Unit_MeterCubed"),
                    SystemName = "Air_m³"
                },
                new ColumnSelectionItem()
                {
                    DisplayName = (string) TryFindResource("Label_Unit_Liters"),
                    SystemName = "Air_L"
                },
            };
            // Liquid unit SystemNames share UnitsCsv with the air units and carry a "Liquid_"
            // prefix.
            var liquidUnits = new ObservableCollection<ColumnSelectionItem>()
            {
                new ColumnSelectionItem()
                {
                    DisplayName = (string) TryFindResource("Label_Raw"),
                    SystemName = "Liquid_raw"
                },
                new ColumnSelectionItem()
                {
                    DisplayName = (string) TryFindResource("Label_Unit_Liters"),
                    SystemName = "Liquid_L"
                },
                new ColumnSelectionItem()
                {
                    DisplayName = (string) TryFindResource("Label_Unit_Milliliters"),
                    SystemName = "Liquid_mL"
                },
            };

            ColumnSelectorAirUnits.DataContext = airUnits;
            ColumnSelectorLiquidUnits.DataContext = liquidUnits;
            // Each UnitsCsv entry is checked against both unit lists, because ApplySettings writes
            // air and liquid units into that one field.
            if (string.IsNullOrWhiteSpace(DataTable.UnitsCsv) == false)
            {
                foreach (var visibleColumn in DataTable.UnitsCsv.Split(','))
                {
                    var airUnitToSelect =
                        airUnits.FirstOrDefault(c => c.SystemName == visibleColumn);
                    if (airUnitToSelect != null)
                    {
                        ColumnSelectorAirUnits.AvailableItemsGridView.SelectedItems.Add(airUnitToSelect);
                    }

                    var liquidUnitToSelect =
                        liquidUnits.FirstOrDefault(c => c.SystemName == visibleColumn);
                    if (liquidUnitToSelect != null)
                    {
                        ColumnSelectorLiquidUnits.AvailableItemsGridView.SelectedItems.Add(liquidUnitToSelect);
                    }
                }
            }

            // Ensure one unit is selected
            if (ColumnSelectorAirUnits.SelectedColumnSelectionItems.Any() == false &&
                ColumnSelectorLiquidUnits.SelectedColumnSelectionItems.Any() == false)
            {
                // Covers tables whose UnitsCsv is empty or names no known unit. The control is
                // still disabled here, so this selection does not trigger an apply by itself.
                ColumnSelectorAirUnits.AvailableItemsGridView.SelectedItems.Add(airUnits.First());
            }

            // Expand because we're bound to non-single-selection Telerik GridViews
            ColumnSelectorParticleSizes.ExpandControl();
            // The unit selectors are expanded on load along with the particle sizes.
            ColumnSelectorAirUnits.ExpandControl();
            ColumnSelectorLiquidUnits.ExpandControl();

            // Collapsing only hides the liquid unit selector; any liquid unit restored from
            // UnitsCsv stays selected and is still written back by ApplySettings.
            if (!anyLiquidParticleCounters)
            {
                ColumnSelectorLiquidUnits.Visibility = Visibility.Collapsed;
            }

            // Rewrites the entity from the restored selections, which drops stale CSV entries and
            // converts dates to UTC, then computes the hash and reloads the view.
            await ApplySettings(true);

            // The hash of the normalized entity becomes the baseline, so a freshly loaded table
            // reports no unsaved changes even if normalization altered its fields.
            LastSavedDataTableHash = CurrentDataTableHash;
            // From here on, selection changes reach DataTable_OnChanged and are applied
            // immediately.
            IsEnabled = true;
        }

        /// <summary>
        /// The Apply button performs a full apply, including the view reload that selection changes
        /// skip.
        /// </summary>
        private async void ApplyButton_OnClick(object sender, RoutedEventArgs e)
        {
            await ApplySettings();
        }

        /// <summary>
        /// Order matters: dates are fixed first, all CSV fields are rewritten next, the hash is
        /// computed only after every field is final, and the optional reload runs last. With
        /// updateDataTable false, no step awaits, so the method finishes synchronously.
        /// </summary>
        public async Task ApplySettings(bool updateDataTable = true)
        {
            if (DataTable == null)
            {
                return;
            }

            // Ensure StartDate does not come after EndDate
            if (DataTable.DataStartDate.HasValue)
            {
                if (DataTable.DataEndDate.HasValue)
                {
                    // Both dates are compared in UTC so values of different DateTimeKind compare
                    // correctly. A start later than the end is swapped, so the range keeps its
                    // span but runs forward.
                    if (DataTable.DataStartDate.Value.ToUniversalTime() > DataTable.DataEndDate.Value.ToUniversalTime())
                    {
                        var startDate = DataTable.DataStartDate.Value;
                        DataTable.DataStartDate = DataTable.DataEndDate.Value;
                        DataTable.DataEndDate = startDate;
                        // The swap writes the entity properties directly, so each picker's binding
                        // target is refreshed from the source to show the swapped values.
                        DateTimePickerStartDate.GetBindingExpression(RadDateTimePicker.SelectedValueProperty).UpdateTarget();
                        DateTimePickerEndDate.GetBindingExpression(RadDateTimePicker.SelectedValueProperty).UpdateTarget();
                        // Closes the drop-downs so an open picker does not keep showing the
                        // pre-swap value.
                        DateTimePickerStartDate.IsDropDownOpen = false;
                        DateTimePickerEndDate.IsDropDownOpen = false;
                    }
                }
            }

            // Instruments
            DataTable.ModelsCsv = FilterSelectorModels.SelectedColumnSelectionItems.Any() ? string.Join(",", FilterSelectorModels.SelectedColumnSelectionItems.Select(c => c.SystemName)) : null;
            // Each filter field becomes the SystemNames of its selected items joined with commas,
            // or null when nothing is selected, never an empty string.
            DataTable.InstrumentsCsv = FilterSelectorInstruments.SelectedColumnSelectionItems.Any() ? string.Join(",", FilterSelectorInstruments.SelectedColumnSelectionItems.Select(c => c.SystemName)) : null;
            DataTable.GroupsCsv = FilterSelectorGroups.SelectedColumnSelectionItems.Any() ? string.Join(",", FilterSelectorGroups.SelectedColumnSelectionItems.Select(c => c.SystemName)) : null;
            DataTable.LocationsCsv = FilterSelectorLocations.SelectedColumnSelectionItems.Any() ? string.Join(",", FilterSelectorLocations.SelectedColumnSelectionItems.Select(c => c.SystemName)) : null;
            DataTable.PresetsCsv = FilterSelectorPresets.SelectedColumnSelectionItems.Any() ? string.Join(",", FilterSelectorPresets.SelectedColumnSelectionItems.Select(c => c.SystemName)) : null;
            DataTable.SamplePlansCsv = FilterSelectorSamplePlans.SelectedColumnSelectionItems.Any() ? string.Join(",", FilterSelectorSamplePlans.SelectedColumnSelectionItems.Select(c => c.SystemName)) : null;
            DataTable.CertificationsCsv = FilterSelectorCertifications.SelectedColumnSelectionItems.Any() ? string.Join(",", FilterSelectorCertifications.SelectedColumnSelectionItems.Select(c => c.SystemName)) : null;
            DataTable.UsersCsv = FilterSelectorUsers.SelectedColumnSelectionItems.Any() ? string.Join(",", FilterSelectorUsers.SelectedColumnSelectionItems.Select(c => c.SystemName)) : null;
            DataTable.TagsCsv = FilterSelectorDataTags.SelectedColumnSelectionItems.Any() ? string.Join(",", FilterSelectorDataTags.SelectedColumnSelectionItems.Select(c => c.SystemName)) : null;
            // Alerts come first, then faults; with neither selected, the join yields an empty
            // string, which is turned into null below.
            DataTable.AlertsCsv = string.Join(",", FilterSelectorAlerts.SelectedColumnSelectionItems.Select(c => c.SystemName).Concat(FilterSelectorFaults.SelectedColumnSelectionItems.Select(c => c.SystemName)));
            if (String.IsNullOrWhiteSpace(DataTable.AlertsCsv))
            {
                DataTable.AlertsCsv = null;
            }

            // Date
            DataTable.DataRollingTimeRangeInSeconds = null;
            // Clearing the rolling range on every apply leaves the table filtered by fixed dates
            // only. ToUniversalTime leaves values of Utc kind unchanged, so repeated applies do
            // not shift them, while Local or Unspecified values are converted from local time.
            if (DataTable.DataStartDate.HasValue)
            {
                DataTable.DataStartDate = DataTable.DataStartDate.Value.ToUniversalTime();
            }

            if (DataTable.DataEndDate.HasValue)
            {
                DataTable.DataEndDate = DataTable.DataEndDate.Value.ToUniversalTime();
            }

            // Data Columns
            var airUnitsToAdd = ColumnSelectorAirUnits.SelectedColumnSelectionItems.Select(c => c.SystemName).ToList();
            var liquidUnitsToAdd = ColumnSelectorLiquidUnits.SelectedColumnSelectionItems.Select(c => c.SystemName).ToList();
            // Mirrors the rule of the unit handler in the stored data: with no unit selected,
            // UnitsCsv becomes "Air_raw". Air units are listed before liquid units, for example
            // "Air_m³,Liquid_mL".
            if (!airUnitsToAdd.Any() && !liquidUnitsToAdd.Any())
            {
                airUnitsToAdd.Add("Air_raw");
            }
            DataTable.UnitsCsv = string.Join(",",
                airUnitsToAdd.Concat(liquidUnitsToAdd));

            // Column Settings
            DataTableColumnSelector[] columnSelectorList =
            {
                ColumnSelectorParticleSizes, ColumnSelectorEnvironmentals, ColumnSelectorInstrument,
                ColumnSelectorSampleSettings, ColumnSelectorAlerts, ColumnSelectorFaults, ColumnSelectorIndoorAirQuality,
                ColumnSelectorDataTags
            };

            // Column names are concatenated in the order of the selector array, then by each
            // selector's own selection order; for example, Model, SampleTime and Alarm give
            // "Model,SampleTime,Alarm". Unit selectors are not in the array because units go to
            // UnitsCsv.
            DataTable.VisibleColumnsCsv = string.Join(",",
                columnSelectorList.SelectMany(
                    csc => csc.SelectedColumnSelectionItems.Select(c => c.SystemName)));
            if (String.IsNullOrWhiteSpace(DataTable.VisibleColumnsCsv))
            {
                DataTable.VisibleColumnsCsv = null;                
            }

            // Computed after every field is written, so the hash reflects the entity exactly as it
            // now stands, and UnsavedChanges updates through the setter.
            CurrentDataTableHash = GetDataHash();

            // Reloads the sibling view from the updated entity; the control is disabled meanwhile,
            // so selection changes during the reload are not applied.
            if (updateDataTable)
            {
                IsEnabled = false;
                await this.ParentOfType<DataTablePanel>().ViewDataTableControl.LoadDataTable();
                IsEnabled = true;
            }
        }

        /// <summary>
        /// Toggles the date pickers and their labels together, using the visibility of the start
        /// date label as the current state, and switches the chevron to match.
        /// </summary>
        private void DateFilterHeader_OnPreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            if (LabelHeaderStartDate.Visibility == Visibility.Visible)
            {
                LabelHeaderStartDate.Visibility = Visibility.Collapsed;
                LabelHeaderEndDate.Visibility = Visibility.Collapsed;
                DateTimePickerStartDate.Visibility = Visibility.Collapsed;
                DateTimePickerEndDate.Visibility = Visibility.Collapsed;
                DateFilterExpandCollapseIcon.Icon = MaterialIcon.chevron_right;
            }
            else
            {
                LabelHeaderStartDate.Visibility = Visibility.Visible;
                LabelHeaderEndDate.Visibility = Visibility.Visible;
                DateTimePickerStartDate.Visibility = Visibility.Visible;
                DateTimePickerEndDate.Visibility = Visibility.Visible;
                DateFilterExpandCollapseIcon.Icon = MaterialIcon.chevron_down;
            }
        }

        /// <summary>
        /// Shared handler for every selector grid. It does nothing while the control is disabled
        /// during loading or a view reload; otherwise it updates the entity and hash without
        /// reloading, so the view refreshes only through Apply while UnsavedChanges tracks each
        /// edit.
        /// </summary>
        private async void DataTable_OnChanged(object sender, EventArgs e)
        {
            if (IsEnabled == false)
            {
                return;
            }

            // Populate UI with new data
            await ApplySettings(false);
        }

        /// <summary>
        /// Raises PropertyChanged directly; the hash setters do not call it themselves but go
        /// through OnPropertyChanged.
        /// </summary>
        protected void RaisePropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Rather than raising the event directly, hands the raise to
        /// PropertyChangedNotificationInterceptor.Intercept as a callback, together with the
        /// property name and its old and new values.
        /// </summary>
        protected void OnPropertyChanged(string propertyName, object before, object after)
        {
            PropertyChangedNotificationInterceptor.Intercept(this, () => RaisePropertyChanged(propertyName), propertyName, before, after);
        }
    }
}
