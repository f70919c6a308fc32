/*
 * Shows a message-box style confirmation with up to three buttons and a glyph, configured from
 * Windows Forms MessageBoxButtons and MessageBoxIcon values. Setting Buttons relabels and hides
 * the three buttons, and setting Icon picks the glyph and its color, so both setters touch named
 * XAML elements and need InitializeComponent to have run first. Each click handler maps the
 * clicked button, according to the current mode, to a DialogResult in Result and then runs
 * CallbackOnClose. SetTaskResult then completes the task for OK or Yes and cancels it for any
 * other result.
 */
using System.Windows;
using QuaveTix.Fonts;

namespace QuaveTix.Controls
{
    /// <summary>
    /// Interaction logic for ConfirmationDialog.xaml
    /// </summary>
    public partial class ConfirmationDialog
    {
        /// <summary>
        /// Glyph value that SetIcon writes; its default, information_outline, matches what the
        /// parameterless constructor's Information icon selects.
        /// </summary>
        public MaterialIcon MessageIcon
        {
            get { return (MaterialIcon)GetValue(MessageIconProperty); }
            set { SetValue(MessageIconProperty, value); }
        }

        public static readonly DependencyProperty MessageIconProperty = DependencyProperty.Register(
            "MessageIcon",
            typeof(MaterialIcon),
            typeof(ConfirmationDialog),
            new PropertyMetadata(MaterialIcon.information_outline));

        /// <summary>
        /// Message body text, which defaults to null until a caller sets it.
        /// </summary>
        public string MessageText
        {
            get { return (string)GetValue(MessageTextProperty); }
            set { SetValue(MessageTextProperty, value); }
        }

        public static readonly DependencyProperty MessageTextProperty = DependencyProperty.Register(
            "MessageText",
            typeof(string),
            typeof(ConfirmationDialog),
            new PropertyMetadata(default(string)));

        /// <summary>
        /// The click handlers read this field to decide what each button means; change it only
        /// through the Buttons setter so the layout stays in step.
        /// </summary>
        private System.Windows.Forms.MessageBoxButtons buttons;
        public System.Windows.Forms.MessageBoxButtons Buttons
        {
            get { return buttons; }
            // Lays the buttons out again on every assignment, including when the same value is
            // assigned twice.
            set { buttons = value; SetButtons(); }
        }

        private System.Windows.Forms.MessageBoxIcon icon;
        public System.Windows.Forms.MessageBoxIcon Icon
        {
            get { return icon; }
            set { icon = value; SetIcon(); }
        }

        /// <summary>
        /// Runs once per click, before the task is completed or cancelled; when it is null, nothing
        /// runs.
        /// </summary>
        public System.Action CallbackOnClose;

        public ConfirmationDialog() : this(System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information, null)
        {
        }

        public ConfirmationDialog(System.Windows.Forms.MessageBoxButtons buttons, System.Windows.Forms.MessageBoxIcon messageBoxIcon = System.Windows.Forms.MessageBoxIcon.Information, System.Action onClosed = null)
        {
            // This must come first, because SetIcon and SetButtons use MessageIconGlyph and the
            // buttons, which exist only after this call.
            InitializeComponent();

            // Icon is set before Buttons, but the two setters touch separate elements, so either
            // order gives the same layout.
            Icon = messageBoxIcon;
            Buttons = buttons;
            CallbackOnClose = onClosed;
        }

        /// <summary>
        /// Holds DialogResult.None until a button is clicked.
        /// </summary>
        public System.Windows.Forms.DialogResult Result { get; set; }

        /// <summary>
        /// Button0 is visible only in AbortRetryIgnore and YesNoCancel modes; SetButtons collapses
        /// it in the other modes, which all map to None here.
        /// </summary>
        private void Button0_OnClick(object sender, RoutedEventArgs e)
        {
            switch(buttons)
            {
                case System.Windows.Forms.MessageBoxButtons.AbortRetryIgnore:
                    Result = System.Windows.Forms.DialogResult.Abort;
                    break;
                case System.Windows.Forms.MessageBoxButtons.YesNoCancel:
                    Result = System.Windows.Forms.DialogResult.Yes;
                    break;
                case System.Windows.Forms.MessageBoxButtons.OK:
                case System.Windows.Forms.MessageBoxButtons.OKCancel:
                case System.Windows.Forms.MessageBoxButtons.YesNo:
                case System.Windows.Forms.MessageBoxButtons.RetryCancel:
                    Result = System.Windows.Forms.DialogResult.None;
                    break;

            }

            // The callback runs after the switch, so it sees Result already set.
            CallbackOnClose?.Invoke();
            SetTaskResult();
        }

        /// <summary>
        /// Button1 is the middle button; in two-button modes it is the affirmative or retry choice.
        /// For example, OKCancel maps it to OK, and SetTaskResult then completes the task.
        /// </summary>
        private void Button1_OnClick(object sender, RoutedEventArgs e)
        {
            switch (buttons)
            {
                case System.Windows.Forms.MessageBoxButtons.OKCancel:
                    Result = System.Windows.Forms.DialogResult.OK;
                    break;
                case System.Windows.Forms.MessageBoxButtons.AbortRetryIgnore:
                    Result = System.Windows.Forms.DialogResult.Retry;
                    break;
                case System.Windows.Forms.MessageBoxButtons.YesNoCancel:
                    Result = System.Windows.Forms.DialogResult.No;
                    break;
                case System.Windows.Forms.MessageBoxButtons.YesNo:
                    Result = System.Windows.Forms.DialogResult.Yes;
                    break;
                case System.Windows.Forms.MessageBoxButtons.RetryCancel:
                    Result = System.Windows.Forms.DialogResult.Retry;
                    break;
                // OK mode collapses Button1 in SetButtons, so this case covers a button that is
                // hidden.
                case System.Windows.Forms.MessageBoxButtons.OK:
                    Result = System.Windows.Forms.DialogResult.None;
                    break;
            }

            CallbackOnClose?.Invoke();
            SetTaskResult();
        }

        /// <summary>
        /// Button2 is visible in every mode and is the only button in OK mode, where it yields OK;
        /// in every other mode it is the negative or cancel choice.
        /// </summary>
        private void Button2_OnClick(object sender, RoutedEventArgs e)
        {
            switch (buttons)
            {
                case System.Windows.Forms.MessageBoxButtons.OKCancel:
                    Result = System.Windows.Forms.DialogResult.Cancel;
                    break;
                case System.Windows.Forms.MessageBoxButtons.AbortRetryIgnore:
                    Result = System.Windows.Forms.DialogResult.Ignore;
                    break;
                case System.Windows.Forms.MessageBoxButtons.YesNoCancel:
                    Result = System.Windows.Forms.DialogResult.Cancel;
                    break;
                case System.Windows.Forms.MessageBoxButtons.YesNo:
                    Result = System.Windows.Forms.DialogResult.No;
                    break;
                case System.Windows.Forms.MessageBoxButtons.RetryCancel:
                    Result = System.Windows.Forms.DialogResult.Cancel;
                    break;
                case System.Windows.Forms.MessageBoxButtons.OK:
                    Result = System.Windows.Forms.DialogResult.OK;
                    break;
            }

            CallbackOnClose?.Invoke();
            SetTaskResult();
        }

        /// <summary>
        /// Only OK and Yes count as success; Retry, No, Abort, Ignore, Cancel and None all cancel.
        /// As a result, a RetryCancel dialog never completes through Retry.
        /// </summary>
        private void SetTaskResult()
        {
            switch (Result)
            {
                case System.Windows.Forms.DialogResult.OK:
                case System.Windows.Forms.DialogResult.Yes:
                    CompleteTask();
                    break;
                default:
                    CancelTask();
                    break;
            }
        }

        /// <summary>
        /// Each call first makes all three buttons visible, so buttons collapsed by an earlier mode
        /// do not stay hidden, and then collapses and labels them for the new mode.
        /// </summary>
        private void SetButtons()
        {
            Button0.Visibility = Visibility.Visible;
            Button1.Visibility = Visibility.Visible;
            Button2.Visibility = Visibility.Visible;

            switch (buttons)
            {
                case System.Windows.Forms.MessageBoxButtons.OK:
                    Button0.Visibility = Visibility.Collapsed;
                    Button1.Visibility = Visibility.Collapsed;
                    // TryFindResource returns null for a missing key, which leaves the button
                    // without a label instead of throwing; a resource that is not a string makes
                    // the cast throw.
                    Button2.Content = (string)TryFindResource("Button_Ok");
                    break;
                case System.Windows.Forms.MessageBoxButtons.OKCancel:
                    Button0.Visibility = Visibility.Collapsed;
                    Button1.Content = (string)TryFindResource("Button_Ok");
                    Button2.Content = (string)TryFindResource("Button_Cancel");
                    break;
                case System.Windows.Forms.MessageBoxButtons.AbortRetryIgnore:
                    Button0.Content = (string)TryFindResource("Button_Abort");
                    Button1.Content = (string)TryFindResource("Button_Retry");
                    Button2.Content = (string)TryFindResource("Button_Ignore");
                    break;
                case System.Windows.Forms.MessageBoxButtons.YesNoCancel:
                    Button0.Content = (string)TryFindResource("Button_Yes");
                    Button1.Content = (string)TryFindResource("Button_No");
                    Button2.Content = (string)TryFindResource("Button_Cancel");
                    break;
                case System.Windows.Forms.MessageBoxButtons.YesNo:
                    Button0.Visibility = Visibility.Collapsed;
                    Button1.Content = (string)TryFindResource("Button_Yes");
                    Button2.Content = (string)TryFindResource("Button_No");
                    break;
                case System.Windows.Forms.MessageBoxButtons.RetryCancel:
                    Button0.Visibility = Visibility.Collapsed;
                    Button1.Content = (string)TryFindResource("Button_Retry");
                    Button2.Content = (string)TryFindResource("Button_Cancel");
                    break;
            }
        }

        private void SetIcon()
        {
            MessageIconGlyph.Visibility = Visibility.Visible;
            // Resets the glyph to the theme marker brush on every call, so a red or yellow tint
            // from an earlier Hand or Exclamation does not carry over; FindResource throws if the
            // key is missing.
            MessageIconGlyph.Foreground = (System.Windows.Media.Brush)FindResource(Telerik.Windows.Controls.FluentResourceKey.MarkerBrush);

            switch (icon)
            {
                // Hand shares its numeric value with Error and Stop, so those land here too;
                // likewise, Exclamation equals Warning and Asterisk equals Information.
                case System.Windows.Forms.MessageBoxIcon.Hand:
                    MessageIcon = MaterialIcon.alert_octagon;
                    MessageIconGlyph.Foreground = System.Windows.Media.Brushes.Red;
                    break;
                case System.Windows.Forms.MessageBoxIcon.Question:
                    MessageIcon = MaterialIcon.help_circle_outline;
                    break;
                case System.Windows.Forms.MessageBoxIcon.Exclamation:
                    MessageIcon = MaterialIcon.alert_outline;
                    MessageIconGlyph.Foreground = System.Windows.Media.Brushes.Yellow;
                    break;
                case System.Windows.Forms.MessageBoxIcon.Asterisk:
                    MessageIcon = MaterialIcon.information_outline;
                    break;
                // MessageBoxIcon.None, and any value not listed above, hides the glyph and leaves
                // MessageIcon unchanged.
                default:
                    MessageIconGlyph.Visibility = Visibility.Collapsed;
                    break;
            }
        }
    }
}
