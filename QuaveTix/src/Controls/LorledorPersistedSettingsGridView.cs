/*
 * Persists each named grid's column visibility into one shared JSON settings string and adds
 * shift-click range selection. Column visibility is read back when the grid is initialized and
 * written when it is unloaded. Both steps go through a dictionary keyed first by the grid's Name
 * and then by each column's header text. That data lives in SettingsService.Current, so several
 * grids with different names share the same string, and each grid only rewrites its own entry.
 * Selection handling keeps an anchor item between SelectionChanged events and fills in the rows
 * between the anchor and a shift-clicked row.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using QuaveTix.Settings;
using Newtonsoft.Json;
using Serilog;
using Telerik.Windows.Controls;

namespace QuaveTix.Controls
{
    public class LorledorPersistedSettingsGridView : RadGridView
    {
        /// <summary>
        /// Anchor for shift-click ranges: the last item added by a plain click, or null when there
        /// is no usable anchor.
        /// </summary>
        private object m_PreviousSelectedItem = null;
        private object PreviousSelectedItem
        {
            get => m_PreviousSelectedItem;
            set
            {
                if (Equals(m_PreviousSelectedItem, value))
                {
                    return;
                }
                m_PreviousSelectedItem = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Set while the range loop adds items, because each SelectedItems.Add raises
        /// SelectionChanged again and would otherwise reset or move the anchor.
        /// </summary>
        private bool m_IsCurrentlyAddingSelectedItems = false;

        private bool IsCurrentlyAddingSelectedItems
        {
            get => m_IsCurrentlyAddingSelectedItems;
            set
            {
                if (m_IsCurrentlyAddingSelectedItems == value)
                {
                    return;
                }
                m_IsCurrentlyAddingSelectedItems = value;
                OnPropertyChanged();
            }
        }

        public LorledorPersistedSettingsGridView()
        {
            // Restore happens on Initialized and persist on Unloaded, so settings are loaded once
            // per instance and written back whenever the grid leaves the visual tree.
            Initialized += OnInitialized;
            Unloaded += OnUnloaded;
            SelectionChanged += OnSelectionChanged;
        }

        private void OnInitialized(object? sender, EventArgs e)
        {
            if (DesignerProperties.GetIsInDesignMode(this))
            {
                return;
            }

            // Nothing is restored without stored settings or a Name, because the Name is the key
            // that picks this grid's entry.
            if (string.IsNullOrWhiteSpace(SettingsService.Current.LorledorPersistedSettingsGridViewProperties) || string.IsNullOrWhiteSpace(Name))
            {
                return;
            }
            RestorePreferences();
        }

        private void OnUnloaded(object sender, System.Windows.RoutedEventArgs e)
        {
            if (string.IsNullOrWhiteSpace(Name))
            {
                return;
            }
            if (DesignerProperties.GetIsInDesignMode(this))
            {
                return;
            }
            PersistPreferences();
        }

        private void OnSelectionChanged(object? sender, SelectionChangeEventArgs e)
        {
            if (IsCurrentlyAddingSelectedItems)
            {
                return;
            }

            // Range selection only applies to Multiple mode with exactly one newly added item; a
            // null AddedItems also counts as "not one" and clears the anchor.
            if (SelectionMode != System.Windows.Controls.SelectionMode.Multiple ||
                !SelectedItems.Any() ||
                e.AddedItems?.Count != 1)
            {
                PreviousSelectedItem = null;
                return;
            }
            // The modifiers must equal Shift exactly, so Shift+Ctrl is treated as a plain click.
            var shiftKeyPressed = System.Windows.Forms.Control.ModifierKeys == System.Windows.Forms.Keys.Shift;
            var addedItem = e.AddedItems.Single();

            // A plain click, or a shift-click with no anchor yet, makes the added item the new
            // anchor.
            if (PreviousSelectedItem == null || !shiftKeyPressed)
            {
                PreviousSelectedItem = addedItem;
                return;
            };

            // Support think shift clicking to select range of grids items
            if (shiftKeyPressed)
            {
                try
                {
                    IsCurrentlyAddingSelectedItems = true;
                    var previousSelectedIndex = Items.IndexOf(PreviousSelectedItem);
                    var addedItemIndex = Items.IndexOf(addedItem);
                    // The endpoints are already selected, so only the items strictly between them
                    // are added. For example, anchor index 2 and clicked index 5 gives step 1 and
                    // adds indexes 3 and 4, while anchor 5 and clicked 2 adds 4 and 3. The anchor
                    // is not moved, so a further shift-click extends from the same item.
                    var step = addedItemIndex > previousSelectedIndex ? 1 : -1;
                    var index = previousSelectedIndex + step;
                    while (index != addedItemIndex)
                    {
                        SelectedItems.Add(Items[index]);
                        index += step;
                    }
                }
                finally
                {
                    // Resetting in finally keeps later SelectionChanged events from being ignored
                    // if adding an item throws.
                    IsCurrentlyAddingSelectedItems = false;
                }
            }
        }

        public void RestorePreferences()
        {
            try
            {
                if (SettingsService.Current.LorledorPersistedSettingsGridViewProperties == null)
                {
                    return;
                }
                var properties = JsonConvert.DeserializeObject<LorledorPersistedSettingsGridViewProperties>(SettingsService.Current.LorledorPersistedSettingsGridViewProperties);
                if (properties?.NameToColumnProperties?.ContainsKey(Name) != true)
                {
                    return;
                }
                // Iterate the settings to restore each column setting
                foreach (var columnProperty in properties.NameToColumnProperties[Name])
                {
                    // Columns are matched by header text: a TextBlock header's Text, otherwise the
                    // header's ToString(). This is the same key PersistPreferences writes. Stored
                    // headers with no matching column are ignored, and columns without a stored
                    // entry keep their current visibility.
                    var gridViewColumn = Columns.Cast<GridViewColumn>().FirstOrDefault(gridViewColumn => ((gridViewColumn.Header as System.Windows.Controls.TextBlock)?.Text ?? gridViewColumn.Header?.ToString()) == columnProperty.Key);
                    if (gridViewColumn != null)
                    {
                        gridViewColumn.IsVisible = columnProperty.Value.IsVisible;
                    }
                }
            }
            catch (Exception e)
            {
                Log.Warning(e, "Error reading persisted settings grid view properties: {@properties}", SettingsService.Current.LorledorPersistedSettingsGridViewProperties);
                // Unreadable settings are cleared, so the next persist starts from an empty set
                // instead of failing again.
                SettingsService.Current.LorledorPersistedSettingsGridViewProperties = null;
            }
        }

        public void PersistPreferences()
        {
            LorledorPersistedSettingsGridViewProperties properties = null;
            // Get current persisted properties
            try
            {
                // Existing settings are read first so that entries written by other grids are kept
                // when this grid's entry is replaced.
                properties = !string.IsNullOrWhiteSpace(SettingsService.Current.LorledorPersistedSettingsGridViewProperties) ? JsonConvert.DeserializeObject<LorledorPersistedSettingsGridViewProperties>(SettingsService.Current.LorledorPersistedSettingsGridViewProperties) : new LorledorPersistedSettingsGridViewProperties();
            }
            catch (Exception e)
            {
                Log.Warning(e, "Error reading persisted settings grid view properties: {@properties}", SettingsService.Current.LorledorPersistedSettingsGridViewProperties);
                properties = new LorledorPersistedSettingsGridViewProperties();
            }

            // Covers JSON that has no dictionary, as well as a freshly created properties object.
            properties.NameToColumnProperties ??= new Dictionary<string, Dictionary<string, ColumnProperties>>();
            // Create entry for our grid if needed
            if (!properties.NameToColumnProperties.ContainsKey(Name) || properties.NameToColumnProperties[Name] == null)
            {
                properties.NameToColumnProperties[Name] = new Dictionary<string, ColumnProperties>();
            }
            // Iterate through the columns saving visible
            // Granular column info needed in the future, this can be easily Expanded
            foreach (var gridViewColumn in Columns)
            {
                // Columns whose header yields no text are skipped because they have no key.
                // Entries for headers that no longer exist stay in the stored data.
                if (((gridViewColumn.Header as System.Windows.Controls.TextBlock)?.Text ?? gridViewColumn.Header?.ToString()) is { } header)
                {
                    properties.NameToColumnProperties[Name][header] = new ColumnProperties()
                    {
                        IsVisible = gridViewColumn.IsVisible
                    };
                }
            }
            SettingsService.Current.LorledorPersistedSettingsGridViewProperties = JsonConvert.SerializeObject(properties);
        }

        /// <summary>
        /// Serialized shape: grid Name, then column header, then column settings.
        /// </summary>
        private class LorledorPersistedSettingsGridViewProperties
        {
            public Dictionary<string, Dictionary<string, ColumnProperties>> NameToColumnProperties { get; set; }
        }

        private class ColumnProperties
        {
            public bool IsVisible { get; set; }
        }
    }
}
