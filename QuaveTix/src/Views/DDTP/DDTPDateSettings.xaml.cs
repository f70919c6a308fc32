/*
 * Hides the calibration date and due-date labels and text boxes whenever the control's DataContext
 * becomes a ManifoldDDTPConfigViewModel, and leaves them as they are for any other DataContext.
 */
using QuaveTix.ViewModels.ConfigFiles;
using System.Windows;
using System.Windows.Controls;

namespace QuaveTix.Views.DDTP
{
    /// <summary>
    /// Interaction logic for DDTPDateSettings.xaml
    /// </summary>
    public partial class DDTPDateSettings : UserControl
    {
        public DDTPDateSettings()
        {
            InitializeComponent();
            // The check runs on every DataContext change, not only at construction, because the
            // view model is usually set after InitializeComponent returns.
            DataContextChanged += OnDataContextChanged;
        }

        private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (e.NewValue is ManifoldDDTPConfigViewModel)
            {
                // Hidden keeps the space these elements take in the layout, and nothing in this
                // class makes them visible again.
                CalibrationDateLabel.Visibility = System.Windows.Visibility.Hidden;
                CalibrationDateTextBox.Visibility = System.Windows.Visibility.Hidden;
                CalibrationDueLabel.Visibility = System.Windows.Visibility.Hidden;
                CalibrationDueTextBox.Visibility = System.Windows.Visibility.Hidden;
            }
        }
    }
}
