/*
 * Dialog body for naming a new data table: it focuses the name box once loaded, and on any button
 * click it records OK for the Create button or Cancel for any other button before hiding its
 * overlay.
 */
using System.Windows;
using System.Windows.Controls;
using QuaveTix.Helpers;
using Telerik.Windows.Controls;
using DialogResult = System.Windows.Forms.DialogResult;

namespace QuaveTix.Views.Data.DataTable
{
    /// <summary>
    /// Interaction logic for NewDataTableControl.xaml
    /// </summary>
    public partial class NewDataTableControl : UserControl
    {
        public DialogResult Result { get; private set; }

        public NewDataTableControl()
        {
            InitializeComponent();
            this.Loaded += OnLoaded;
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            this.TextBoxName.Focus();
        }

        private void ButtonBase_OnClick(object sender, RoutedEventArgs e)
        {
            if (sender is RadButton button && button == this.CreateButton)
            {
                this.Result = DialogResult.OK;
            }
            else
            {
                this.Result = DialogResult.Cancel;
            }

            // Result is set first, so it already holds the choice when the overlay is hidden.
            this.HideOverlay();
        }
    }
}
