/*
 * Binds the view model's sequence list to a list view and limits that list to 256 entries by
 * hiding the Add button. It also filters keyboard input, locks the list while the "initialize
 * sequences" checkbox is checked, and refills emptied timing boxes from the view model's
 * initialization sample settings.
 */
using System.Windows.Controls;
using System.Windows;
using System.Windows.Input;
using QuaveTix.ViewModels;
using QuaveTix.ViewModels.ConfigFiles;
using System.Text.RegularExpressions;

namespace QuaveTix.Views.DDTP
{
    /// <summary>
    /// Interaction logic for DDTPSequenceSettings.xaml
    /// </summary>
    public partial class DDTPSequenceSettings : UserControl
    {
        private int sequenceCount;
        private const int MaxNumberOfSequences = 256;
        /// <summary>
        /// The setter also shows the Add button below the limit and collapses it at 256 or more.
        /// </summary>
        public int SequenceCount
        {
            get => sequenceCount;
            set
            {
                sequenceCount = value;
                EnableAddButton(sequenceCount < MaxNumberOfSequences);
            }
        }
        public DDTPSequenceSettings()
        {
            InitializeComponent();
            this.DataContextChanged += OnDataContextChanged;
        }

        private void OnAdd(object sender, RoutedEventArgs e)
        {
            AddNewSequence();
        }

        private void AddNewSequence()
        {
            if (this.DataContext is ManifoldDDTPConfigViewModel dataContext)
            {
                // The first argument is the count before adding, so with 3 sequences the new one
                // gets 3, the next index in a zero-based run.
                dataContext.Settings.Sequences?.Add(new DDTPSequenceViewModel(SequenceCount, 0, 10, 0, 0, 32));
                // Reading the count back from the collection runs the SequenceCount setter, which
                // hides Add once the list reaches 256.
                SequenceCount = dataContext.Settings.Sequences.Count;
            }
        }

        private void EnableAddButton(bool visible)
        {
            this.SequenceControlHeader.AddButton.Visibility = visible ? Visibility.Visible : Visibility.Collapsed;
        }

        /// <summary>
        /// The count and the Add button are refreshed only when Settings is non-null. A data
        /// context of another type clears the list.
        /// </summary>
        private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (e.NewValue is ManifoldDDTPConfigViewModel dataContext)
            {
                this.SequenceListView.ItemsSource = dataContext.Settings?.Sequences;
                if (dataContext.Settings != null)
                {
                    SequenceCount = dataContext.Settings.Sequences.Count;
                }
            }
            else
            {
                this.SequenceListView.ItemsSource = null;
            }
        }

        private void OnPreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Swallows the space key in the handled controls.
            e.Handled = e.Key == Key.Space;
        }

        private void OnPreviewPositiveIntegerInput(object sender, TextCompositionEventArgs e)
        {
            // The pattern is unanchored, so text passes if it contains any digit. Single typed
            // characters other than 0–9 are rejected.
            e.Handled = !Regex.IsMatch(e.Text, "[0-9]");
        }

        /// <summary>
        /// Checked disables the list tab and hides Add. Unchecked or indeterminate restores Add by
        /// the count and re-enables the tab. This uses Hidden, which keeps layout space, where
        /// EnableAddButton uses Collapsed.
        /// </summary>
        private void OnInitializeSequences(object sender, RoutedEventArgs e)
        {
            if (!(sender is CheckBox checkBox))
            {
                return;
            }

            if (checkBox.IsChecked.HasValue)
            {
                if (checkBox.IsChecked.Value)
                {
                    this.SequenceControlHeader.AddButton.Visibility = Visibility.Hidden;
                    this.SequencesListTabItem.IsEnabled = false;
                    return;
                }
            }

            this.SequenceControlHeader.AddButton.Visibility = sequenceCount < MaxNumberOfSequences ? Visibility.Visible : Visibility.Hidden;
            this.SequencesListTabItem.IsEnabled = true;
        }

        /// <summary>
        /// Only an emptied box is refilled, and only from the view model's stored value. A box with
        /// other text, or with a name not listed, is left unchanged.
        /// </summary>
        private void OnLostFocus(object sender, RoutedEventArgs e)
        {
            if (!(sender is TextBox textBox))
            {
                return;
            }

            if (!(this.DataContext is ManifoldDDTPConfigViewModel configViewModel))
            {
                return;
            }

            if (!string.IsNullOrEmpty(textBox.Text))
            {
                return;
            }

            switch (textBox.Name)
            {
                case "SampleTimeTextBox":
                    textBox.Text = configViewModel.Settings.SequenceInitialization.SampleSettings.SampleTime.ToString();
                    break;
                case "HoldTimeTextBox":
                    textBox.Text = configViewModel.Settings.SequenceInitialization.SampleSettings.HoldTime.ToString();
                    break;
                case "PurgeTimeTextBox":
                    // The purge box is filled from DelayTime.
                    textBox.Text = configViewModel.Settings.SequenceInitialization.SampleSettings.DelayTime.ToString();
                    break;
            }
        }
    }
}
