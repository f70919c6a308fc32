/*
 * A create dialog that focuses its name box once loaded and sets Result to OK only when
 * CreateButton raises the click, Cancel otherwise, before hiding its overlay. AddGraph reads
 * Result when the overlay closes.
 */
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;
using QuaveTix.Helpers;

namespace QuaveTix.Views.Data.Graphs
{
    public partial class NewGraphControl : UserControl
    {
        public System.Windows.Forms.DialogResult Result { get; private set; }

        public NewGraphControl()
        {
            InitializeComponent();
            this.Loaded += this.OnLoaded;
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            // Focus is set on Loaded, because the text box cannot take focus before it is shown.
            this.TextBoxName.Focus();
        }

        private void ButtonBase_OnClick(object sender, RoutedEventArgs e)
        {
            // A click from any other sender, RadButton or not, counts as Cancel.
            if (sender is RadButton radButton && radButton == this.CreateButton)
            {
                this.Result = System.Windows.Forms.DialogResult.OK;
            }
            else
            {
                this.Result = System.Windows.Forms.DialogResult.Cancel;
            }
            this.HideOverlay();
        }
    }
}
