/*
 * A progress bar control that shows two labels, a percentage and a value/maximum counter. It also
 * has a cancel button that cancels a caller-supplied CancellationTokenSource and then raises
 * CancelEvent. The displayed text is recomputed from the inner ProgressBar every time its value
 * changes.
 */
using System;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;

namespace QuaveTix.Controls
{
    /// <summary>
    /// Interaction logic for LorledorProgressBar.xaml
    /// </summary>
    public partial class LorledorProgressBar : UserControl
    {
        public static readonly DependencyProperty ProgressLabelProperty = DependencyProperty.Register("ProgressLabel", typeof(string), typeof(LorledorProgressBar), new PropertyMetadata(null));
        public static readonly DependencyProperty BottomProgressLabelProperty = DependencyProperty.Register("BottomProgressLabel", typeof(string), typeof(LorledorProgressBar), new PropertyMetadata(null));
        public static readonly DependencyProperty CancellationTokenSourceProperty = DependencyProperty.Register("CancellationTokenSource", typeof(CancellationTokenSource), typeof(LorledorProgressBar), new PropertyMetadata(null));

        /// <summary>
        /// Gets or sets the progress label.
        /// </summary>
        public string ProgressLabel
        {
            get => (string)GetValue(ProgressLabelProperty);
            set => SetValue(ProgressLabelProperty, value);
        }

        /// <summary>
        /// Gets or sets the bottom progress label.
        /// </summary>
        public string BottomProgressLabel
        {
            get => (string)GetValue(BottomProgressLabelProperty);
            set => SetValue(BottomProgressLabelProperty, value);
        }

        /// <summary>
        /// Gets or sets the cancellation token source.
        /// </summary>
        public CancellationTokenSource CancellationTokenSource
        {
            get => (CancellationTokenSource)GetValue(CancellationTokenSourceProperty);
            set => SetValue(CancellationTokenSourceProperty, value);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="LorledorProgressBar"/> class.
        /// </summary>
        public LorledorProgressBar()
        {
            // The default label comes from the "Label_Current_Progress" resource and is stored as
            // a local value before InitializeComponent. A ProgressLabel set later by the
            // consumer's XAML or a binding replaces it.
            if (ProgressLabel == null)
            {
                ProgressLabel = TryFindResource("Label_Current_Progress").ToString();
            }

            InitializeComponent();
        }

        private void ProgressBar_OnValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            // The percentage divides Value by the range and rounds with Convert.ToInt32. For
            // example, Minimum 0, Maximum 200 and Value 50 show "25 %" and "50/200". A zero range
            // shows 0 rather than dividing by zero.
            int value = ((ProgressBar.Maximum - ProgressBar.Minimum).Equals(0) ? 0 : Convert.ToInt32((ProgressBar.Value / (ProgressBar.Maximum - ProgressBar.Minimum)) * 100));

            PercentageLabel.Text = value + " %";
            ProgressValue.Text = string.Format("{0}/{1}", ProgressBar.Value, ProgressBar.Maximum);
        }

        public event EventHandler CancelEvent;
        private void Cancel_OnClick(object sender, RoutedEventArgs e)
        {
            // Expects CancellationTokenSource to have been set by the owner. It is cancelled
            // before CancelEvent is raised, so handlers see the token already cancelled.
            CancellationTokenSource.Cancel();

            OnCancelEvent();
        }

        private void OnCancelEvent()
        {
            // The event is raised with null event args.
            CancelEvent?.Invoke(this, null);
        }
    }
}
