/*
 * Overlay content for choosing a formatting option: a button click stores OK for OkButton, or
 * Cancel for anything else, in Result and then hides the overlay for the caller to read.
 */
using System.Windows;
using System.Windows.Controls;
using QuaveTix.Helpers;
using Telerik.Windows.Controls;
using DialogResult = System.Windows.Forms.DialogResult;

namespace QuaveTix.Views.ApexConfigView.Settings
{
    /// <summary>
    /// Interaction logic for FormattingOptionSelectorWindow.xaml
    /// </summary>
    public partial class FormattingOptionSelectorWindow : UserControl
    {
        /// <summary>
        /// Remains DialogResult.None until a button is clicked.
        /// </summary>
        public DialogResult Result { get; private set; }

        public FormattingOptionSelectorWindow()
        {
            this.InitializeComponent();
        }

        private void ButtonBase_OnClick(object sender, RoutedEventArgs e)
        {
            if (sender is RadButton result && result == OkButton)
            {
                this.Result = DialogResult.OK;
            }
            else
            {
                this.Result = DialogResult.Cancel;
            }

            this.HideOverlay();
        }
    }
}
