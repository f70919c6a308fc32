/*
 * Saves a date-time picker's SelectedValue under the control's Name into a JSON string in
 * SettingsService.Current and restores it when the control is initialized. Initialized reads the
 * saved value, Loaded sets the display culture, and Unloaded writes the current value back. The
 * string holds one entry per named picker, so every such picker reads and rewrites the same
 * setting. Both reading and writing are skipped in design mode and for controls without a Name.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;

using Telerik.Windows.Controls;

using Newtonsoft.Json;

using QuaveTix.Settings;

namespace QuaveTix.Controls
{
    public class LorledorPersistedSettingsDateTimePicker : RadDateTimePicker
    {
        public LorledorPersistedSettingsDateTimePicker() : base()
        {
            Initialized += OnInitialized;
            Loaded += OnLoaded;
            Unloaded += OnUnloaded;
        }

        /// <summary>
        /// Restores on Initialized rather than Loaded, so a value set here is in place before the
        /// control is first shown.
        /// </summary>
        private void OnInitialized(object sender, EventArgs e)
        {
            if (!DesignerProperties.GetIsInDesignMode(this))
            {
                if (string.IsNullOrWhiteSpace(SettingsService.Current.LorledorPersistedSettingsDateTimePickerProperties) || string.IsNullOrWhiteSpace(Name))
                {
                    return;
                }

                try
                {
                    LorledorPersistedSettingsDateTimePickerProperties? dateTimePickerProperties = JsonConvert.DeserializeObject<LorledorPersistedSettingsDateTimePickerProperties>(SettingsService.Current.LorledorPersistedSettingsDateTimePickerProperties);
                    // Comparing against true covers a null deserialized object, a null dictionary,
                    // or no entry for this Name.
                    if (dateTimePickerProperties?.NameToDateTimePickerProperties?.ContainsKey(Name) != true)
                    {
                        return;
                    }

                    DateTimePickerProperties? properties = dateTimePickerProperties.NameToDateTimePickerProperties[Name];
                    if (properties != null)
                    {
                        // A saved null leaves the picker's existing value alone instead of
                        // clearing it.
                        if (properties.SelectedValue != null)
                        {
                            SelectedValue = properties.SelectedValue;
                        }
                    }
                }
                catch (Exception ex)
                {
                    Serilog.Log.Warning(ex, "Error reading persisted settings date time picker properties: {@properties}", SettingsService.Current.LorledorPersistedSettingsDateTimePickerProperties);
                    // Clearing the unreadable setting lets the next save start from an empty map.
                    SettingsService.Current.LorledorPersistedSettingsDateTimePickerProperties = null;
                }
            }
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            // Runs on every load, so any Culture set in markup is replaced by the current UI
            // culture.
            Culture = System.Globalization.CultureInfo.CurrentUICulture;
        }

        private void OnUnloaded(object sender, RoutedEventArgs e)
        {
            if (string.IsNullOrWhiteSpace(Name))
            {
                return;
            }

            if (!DesignerProperties.GetIsInDesignMode(this))
            {
                LorledorPersistedSettingsDateTimePickerProperties? dateTimePickerProperties = null;
                try
                {
                    dateTimePickerProperties = string.IsNullOrWhiteSpace(SettingsService.Current.LorledorPersistedSettingsDateTimePickerProperties) ? new LorledorPersistedSettingsDateTimePickerProperties() : JsonConvert.DeserializeObject<LorledorPersistedSettingsDateTimePickerProperties>(SettingsService.Current.LorledorPersistedSettingsDateTimePickerProperties);
                }
                catch (Exception ex)
                {
                    Serilog.Log.Warning(ex, "Error reading persisted settings date time picker properties: {@properties}", SettingsService.Current.LorledorPersistedSettingsDateTimePickerProperties);
                    dateTimePickerProperties = new LorledorPersistedSettingsDateTimePickerProperties();
                }

                // JSON without the NameToDateTimePickerProperties key leaves the dictionary null,
                // so it is created before writing.
                if (dateTimePickerProperties!.NameToDateTimePickerProperties == null)
                {
                    dateTimePickerProperties.NameToDateTimePickerProperties = new Dictionary<string, DateTimePickerProperties>();
                }
                // Overwrites only this picker's entry, keeping entries saved by other pickers. A
                // null SelectedValue is stored too, and on the next start it is skipped when
                // restoring.
                dateTimePickerProperties.NameToDateTimePickerProperties[Name] = new DateTimePickerProperties()
                {
                    SelectedValue = SelectedValue
                };

                SettingsService.Current.LorledorPersistedSettingsDateTimePickerProperties = JsonConvert.SerializeObject(dateTimePickerProperties);
            }
        }

        /// <summary>
        /// Serialized as {"NameToDateTimePickerProperties": {"&lt;control Name&gt;":
        /// {"SelectedValue": ...}}}.
        /// </summary>
        private class LorledorPersistedSettingsDateTimePickerProperties
        {
            public Dictionary<string, DateTimePickerProperties>? NameToDateTimePickerProperties { get; set; }
        }

        private class DateTimePickerProperties
        {
            public DateTime? SelectedValue { get; set; }
        }
    }
}
