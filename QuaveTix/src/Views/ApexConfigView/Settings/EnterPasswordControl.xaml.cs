/*
 * Overlay content that asks for a password. The password box gets focus when the control loads,
 * and either button records a Result and hides the overlay so the caller can read which button
 * closed it.
 */
using System.Windows;
using System.Windows.Controls;
using QuaveTix.Helpers;
using Telerik.Windows.Controls;
using DialogResult = System.Windows.Forms.DialogResult;

namespace QuaveTix.Views.ApexConfigView.Settings
{
    /// <summary>
    /// Interaction logic for EnterPasswordControl.xaml
    /// </summary>
    public partial class EnterPasswordControl : UserControl
    {
        /// <summary>
        /// Stays at the default DialogResult.None until a button is clicked.
        /// </summary>
        public DialogResult Result { get; private set; }

        public EnterPasswordControl()
        {
            this.InitializeComponent();
            this.Loaded += this.OnLoaded;
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            this.TextBoxPassword.Focus();
        }

        private void ButtonBase_OnClick(object sender, RoutedEventArgs e)
        {
            // Only OkButton gives OK, and any other sender, including one that is not a RadButton,
            // counts as Cancel.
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
