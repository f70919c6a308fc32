/*
 * Bindable pair of a sequence-initialize flag and a SampleSettingsViewModel; each setter returns
 * on an unchanged value and otherwise reports old and new values through OnPropertyChanged.
 */
using System;

namespace QuaveTix.ViewModels
{
    [Serializable]
    public class SequenceInitialization : BaseViewModel
    {
        #region Fields

        private bool sequenceInitialize;
        private SampleSettingsViewModel sampleSettings;

        #endregion

        public SequenceInitialization() { }

        #region Properties

        public bool SequenceInitialize
        {
            get { return sequenceInitialize; }
            set
            {
                if (sequenceInitialize == value) return;

                var before = SequenceInitialize;
                sequenceInitialize = value;
                var after = SequenceInitialize;

                OnPropertyChanged(nameof(SequenceInitialize), before, after);
            }
        }
        public SampleSettingsViewModel SampleSettings
        {
            get { return sampleSettings; }
            set
            {
                // object.Equals compares references, since SampleSettingsViewModel overrides no
                // Equals(object); an equal-looking copy still notifies, and edits inside the
                // object are raised by it, not under SampleSettings.
                if (Equals(sampleSettings, value)) return;

                var before = SampleSettings;
                sampleSettings = value;
                var after = SampleSettings;

                OnPropertyChanged(nameof(SampleSettings), before, after);
            }
        }

        #endregion
    }
}
