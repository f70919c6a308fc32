/*
 * Bindable settings for manual mode: a flag, a location and a SampleSettingsViewModel. Each setter
 * skips unchanged values and reports the old and new value through OnPropertyChanged; none checks
 * a range.
 */
using System;

namespace QuaveTix.ViewModels
{
    [Serializable]
    public class ManualInterfaceSettings : BaseViewModel
    {
        #region Fields

        private SampleSettingsViewModel sampleSettings;
        private bool enableManualMode;
        private int manualLocation;


        #endregion

        /// <inheritdoc />
        public ManualInterfaceSettings() { }

        #region Properties
        public SampleSettingsViewModel SampleSettings
        {
            get { return sampleSettings; }
            set
            {
                // Equals here resolves to object.Equals, which compares references because
                // SampleSettingsViewModel does not override Equals; a different instance with the
                // same times still counts as a change.
                if (Equals(sampleSettings, value)) return;

                var before = SampleSettings;
                sampleSettings = value;
                var after = SampleSettings;

                // Only replacing the instance notifies here; changes inside SampleSettings are
                // raised by that object itself.
                OnPropertyChanged(nameof(SampleSettings), before, after);
            }
        }
        public bool EnableManualMode
        {
            get { return enableManualMode; }
            set
            {
                if (enableManualMode == value) return;
                var before = EnableManualMode;
                enableManualMode = value;
                var after = EnableManualMode;
                OnPropertyChanged(nameof(EnableManualMode), before, after);
            }
        }
        public int ManualLocation
        {
            get { return manualLocation; }
            set
            {
                if (manualLocation == value) return;
                var before = ManualLocation;
                manualLocation = value;
                var after = ManualLocation;
                OnPropertyChanged(nameof(ManualLocation), before, after);
            }
        }

        #endregion
    }
}
