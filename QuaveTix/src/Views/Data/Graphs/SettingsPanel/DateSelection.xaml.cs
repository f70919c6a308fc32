/*
 * Makes a panel that folds and unfolds: each click of its header toggles MainContent between shown
 * and collapsed and swaps the chevron icon to match. It also carries a bindable CopyDatesCommand
 * property, which this code-behind only stores and never runs itself.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using QuaveTix.Fonts;

namespace QuaveTix.Views.Data.Graphs.SettingsPanel
{
    public partial class DateSelection : UserControl
    {
        /// <summary>
        /// Registered with a null default, so the command stays unset until a binding or caller
        /// supplies one.
        /// </summary>
        public static readonly DependencyProperty CopyDatesCommandProperty = 
            DependencyProperty.Register("CopyDatesCommand", typeof(ICommand), typeof(DateSelection), new PropertyMetadata(null)); 
        
        public ICommand CopyDatesCommand
        {
            get => (ICommand) GetValue(CopyDatesCommandProperty);
            set => SetValue(CopyDatesCommandProperty, value);
        }

        public DateSelection()
        {
            InitializeComponent();
        }

        private void Collapse_OnClick(object sender, RoutedEventArgs e)
        {
            // Only Collapsed counts as closed; Visible or Hidden both take the else branch and
            // collapse.
            if (MainContent.Visibility == Visibility.Collapsed)
            {
                MainContent.Visibility = Visibility.Visible;
                ExpandCollapseIcon.Icon = MaterialIcon.chevron_down;
            }
            else
            {
                MainContent.Visibility = Visibility.Collapsed;
                ExpandCollapseIcon.Icon = MaterialIcon.chevron_right;
            }   
        }
    }
}
