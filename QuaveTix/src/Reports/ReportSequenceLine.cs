/*
 * Turns one sequence view model into a report row of five text values. The constructor copies them
 * once, so later changes to the view model don't show up here.
 */
using QuaveTix.ViewModels;

namespace QuaveTix.Reports
{
    public class ReportSequenceLine
    {
        public ReportSequenceLine(DDTPSequenceViewModel sequenceViewModel)
        {
            LoadSettings(sequenceViewModel);
        }

        public string Id { get; set; }
        public string Location { get; set; }
        public string SampleTime { get; set; }
        public string HoldTime { get; set; }
        public string PurgeTime { get; set; }

        /// <summary>
        /// Each value is turned into text with its own ToString.
        /// </summary>
        private void LoadSettings(DDTPSequenceViewModel sequenceViewModel)
        {
            Id = sequenceViewModel.Id.ToString();
            Location = sequenceViewModel.Location.ToString();
            SampleTime = sequenceViewModel.SampleTime.ToString();
            HoldTime = sequenceViewModel.HoldTime.ToString();
            PurgeTime = sequenceViewModel.PurgeTime.ToString();
        }
    }
}
