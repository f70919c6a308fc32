/*
 * A popup whose Result becomes OK only when OkButton raises the click and Cancel for any other
 * sender, after which it hides its own overlay.
 */
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;
using QuaveTix.Helpers;

namespace QuaveTix.Views.Data.Graphs
{
    public partial class ColorEditorPopup : UserControl
    {
        public System.Windows.Forms.DialogResult Result { get; private set; }

        public ColorEditorPopup()
        {
            InitializeComponent();
        }

        private void ButtonBase_OnClick(object sender, RoutedEventArgs e)
        {
            // The pattern match also sends clicks from anything that is not a RadButton to the
            // Cancel branch.
            if (sender is RadButton radButton && radButton == this.OkButton)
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
