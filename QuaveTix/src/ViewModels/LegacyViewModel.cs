/*
 * Holds a location, a manual-mode flag and a sample-settings object as bindable properties. Each
 * setter returns early on an unchanged value; otherwise it stores the new value and passes both
 * the previous and new values to the inherited OnPropertyChanged.
 */
using System;
using BrivaTia.v220;
using Newtonsoft.Json;
using Telerik.Windows.Controls;

namespace QuaveTix.ViewModels
{
    [Serializable]
    public class LegacyViewModel : BaseViewModel
    {
        private int location;

        private bool manualMode;

        private SampleSettingsViewModel sampleSettings;


        public LegacyViewModel()
        {
        }

        public int Location
        {
            get => this.location;

            set
            {
                // The early return keeps repeated assignments of the same number from raising
                // notifications, so listeners react only to real changes.
                if (this.location == value)
                {
                    return;
                }

                // The old value is read before the field is overwritten and boxed to object, which
                // is the form OnPropertyChanged takes for both values.
                object oldValue = this.Location;
                this.location = value;
                object newValue = this.Location;

                this.OnPropertyChanged(
                    nameof(this.Location),
                    oldValue,
                    newValue);
            }
        }

        public bool ManualMode
        {
            get => this.manualMode;

            set
            {
                if (this.manualMode == value)
                {
                    return;
                }

                object oldValue = this.ManualMode;
                this.manualMode = value;
                object newValue = this.ManualMode;

                this.OnPropertyChanged(
                    nameof(this.ManualMode),
                    oldValue,
                    newValue);
            }
        }

        public SampleSettingsViewModel SampleSettings
        {
            get => this.sampleSettings;

            set
            {
                // The static Equals treats two nulls as equal and otherwise uses the stored
                // instance's Equals, so assigning null over null raises nothing.
                if (Equals(this.sampleSettings, value))
                {
                    return;
                }

                object oldValue = this.SampleSettings;
                this.sampleSettings = value;
                object newValue = this.SampleSettings;

                this.OnPropertyChanged(
                    nameof(this.SampleSettings),
                    oldValue,
                    newValue);
            }
        }
    }

}
