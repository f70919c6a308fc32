namespace QuaveTix.Views.About
{
    using System;
    using System.IO;
    using System.Linq;
    using System.Reflection;
    using System.Windows;
    using System.Windows.Input;
    using Controls;

    /// <summary>
    /// Interaction logic for AboutWindow.xaml
    /// </summary>
    public partial class AboutWindow : LorledorWindow
    {
        public static readonly DependencyProperty CopyrightProperty   = DependencyProperty.Register("Copyright", typeof(string), typeof(AboutWindow), new PropertyMetadata(null));
        public static readonly DependencyProperty VersionProperty     = DependencyProperty.Register("Version", typeof(string), typeof(AboutWindow), new PropertyMetadata(null));

        /// <summary>
        /// Initializes a new instance of the <see cref="AboutWindow" /> class.
        /// </summary>
        public AboutWindow()
        {
            Assembly executingAssembly = Assembly.GetEntryAssembly();
            
            this.Version = executingAssembly.GetName().Version.ToString();
            
            AssemblyCopyrightAttribute attribute = executingAssembly.GetCustomAttributes(typeof(AssemblyCopyrightAttribute), false).FirstOrDefault() as AssemblyCopyrightAttribute;
            this.Copyright = attribute?.Copyright;

            this.InitializeComponent();

            // Single throws unless exactly one embedded resource name ends with "License.rtf". The
            // load runs after InitializeComponent because RichTextBoxLicense exists only once the
            // XAML is built.
            using (Stream stream = executingAssembly.GetManifestResourceStream(executingAssembly.GetManifestResourceNames().Single(manifestResourceName => manifestResourceName.EndsWith("License.rtf"))))
            {
                this.RichTextBoxLicense.Selection.Load(stream, DataFormats.Rtf);
            }
        }

        public string Copyright
        {
            get => (string)GetValue(CopyrightProperty);
            set => SetValue(CopyrightProperty, value);
        }

        public string Version
        {
            get => (string)GetValue(VersionProperty);
            set => SetValue(VersionProperty, value);
        }

        private void ViewThirdPartyLicenses_OnClick(object sender, RoutedEventArgs e)
        {
            System.Diagnostics.Process.Start("explorer.exe", "Licenses");
        }

        /// <summary>
        /// Executes the routed Help command with this window as target, so a command binding on
        /// this window or an ancestor handles it.
        /// </summary>
        private void ShowManual_OnClick(object sender, RoutedEventArgs e)
            => ApplicationCommands.Help.Execute(null, this);
    }
}
