/*
 * Saves a combo box's selected items under the control's Name into one JSON string held in
 * SettingsService.Current, and restores them the first time an ItemsSource arrives. Saving happens
 * on Unloaded and restoring in OnItemsSourceChanged. Both read and rewrite the same shared string,
 * which holds one entry per named combo box. An item is identified by its ToString text, or, when
 * SelectedValuePath is set, by that property's value after the item is serialized to JSON.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;

using Telerik.Windows.Controls;

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

using QuaveTix.Settings;

namespace QuaveTix.Controls
{
    public class LorledorPersistedSettingsComboBox : RadComboBox
    {
        public LorledorPersistedSettingsComboBox() : base()
        {
            Unloaded += OnUnloaded;
        }

        protected override void OnItemsSourceChanged(IEnumerable? oldValue, IEnumerable? newValue)
        {
            // Restores only on the first ItemsSource assignment (oldValue is null); later
            // reassignments keep whatever selection the control has. An unnamed control or an
            // empty setting restores nothing.
            if (string.IsNullOrWhiteSpace(SettingsService.Current.LorledorPersistedSettingsComboBoxProperties) || string.IsNullOrWhiteSpace(Name) || oldValue != null)
            {
                return;
            }

            try
            {
                LorledorPersistedSettingsComboBoxProperties? comboBoxProperties = JsonConvert.DeserializeObject<LorledorPersistedSettingsComboBoxProperties>(SettingsService.Current.LorledorPersistedSettingsComboBoxProperties);
                // Comparing against true covers three cases at once: null deserialized object,
                // null dictionary, or no entry for this Name.
                if (comboBoxProperties?.NameToItemProperties?.ContainsKey(Name) != true)
                {
                    return;
                }

                foreach (var itemProperty in comboBoxProperties.NameToItemProperties[Name].Where(itemProperty => itemProperty.IsSelected))
                {
                    // With SelectedValuePath "Id", an item {Id: 5, Label: "A"} serializes to JSON,
                    // its "Id" token reads "5", and that matches a saved Name of "5". Only the
                    // first matching item is taken, and saved names with no matching item are
                    // skipped.
                    object? value = Items.Cast<object>().Where(item => (string.IsNullOrEmpty(SelectedValuePath) ? item?.ToString() : JObject.Parse(JsonConvert.SerializeObject(item))[SelectedValuePath]?.ToString()) == itemProperty.Name).FirstOrDefault();
                    if (value != null)
                    {
                        SelectedItems.Add(value);
                    }
                }
            }
            catch (Exception ex)
            {
                Serilog.Log.Warning(ex, "Error reading persisted settings combo box properties: {@properties}", SettingsService.Current.LorledorPersistedSettingsComboBoxProperties);
                // Clearing the unreadable setting means the next save starts from an empty map
                // instead of failing again.
                SettingsService.Current.LorledorPersistedSettingsComboBoxProperties = null;
            }
        }

        private void OnUnloaded(object sender, RoutedEventArgs e)
        {
            if (DesignerProperties.GetIsInDesignMode(this))
            {
                return;
            }

            if (string.IsNullOrWhiteSpace(Name))
            {
                return;
            }

            LorledorPersistedSettingsComboBoxProperties? comboBoxProperties = null;
            try
            {
                comboBoxProperties = string.IsNullOrWhiteSpace(SettingsService.Current.LorledorPersistedSettingsComboBoxProperties) ? new LorledorPersistedSettingsComboBoxProperties() : JsonConvert.DeserializeObject<LorledorPersistedSettingsComboBoxProperties>(SettingsService.Current.LorledorPersistedSettingsComboBoxProperties);
            }
            catch (Exception ex)
            {
                Serilog.Log.Warning(ex, "Error reading persisted settings combo box properties: {@properties}", SettingsService.Current.LorledorPersistedSettingsComboBoxProperties);
                comboBoxProperties = new LorledorPersistedSettingsComboBoxProperties();
            }

            // JSON without the NameToItemProperties key leaves the dictionary null, so it is
            // created before writing.
            if (comboBoxProperties!.NameToItemProperties == null)
            {
                comboBoxProperties.NameToItemProperties = new Dictionary<string, List<ItemProperties>>();
            }
            try
            {
                // Replaces only this control's entry, so entries saved by other named combo boxes
                // are kept.
                comboBoxProperties.NameToItemProperties[Name] = SelectedItems.Cast<object>().Select(item => new ItemProperties()
                {
                    Name = string.IsNullOrEmpty(SelectedValuePath) ? item?.ToString() : JObject.Parse(JsonConvert.SerializeObject(item))[SelectedValuePath]?.ToString(),
                    IsSelected = true
                }).ToList();
            }
            catch (Exception ex)
            {
                Serilog.Log.Warning(ex, "Error reading persisted settings combo box properties: {@properties}", SettingsService.Current.LorledorPersistedSettingsComboBoxProperties);
                // On failure the whole map is replaced, so entries saved by every other combo box
                // are dropped when written below.
                comboBoxProperties!.NameToItemProperties = new Dictionary<string, List<ItemProperties>>();
            }

            SettingsService.Current.LorledorPersistedSettingsComboBoxProperties = JsonConvert.SerializeObject(comboBoxProperties);
        }

        /// <summary>
        /// Serialized as {"NameToItemProperties": {"&lt;control Name&gt;": [{"Name": "...",
        /// "IsSelected": true}]}}.
        /// </summary>
        private class LorledorPersistedSettingsComboBoxProperties
        {
            public Dictionary<string, List<ItemProperties>>? NameToItemProperties { get; set; }
        }

        /// <summary>
        /// Saving always writes IsSelected as true, and restoring takes only entries where it is
        /// true.
        /// </summary>
        private class ItemProperties
        {
            public string? Name { get; set; }
            public bool IsSelected { get; set; }
        }
    }
}
