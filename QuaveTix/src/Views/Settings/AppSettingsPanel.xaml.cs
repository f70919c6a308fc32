/*
 * Fills the locale combo box with a fixed list of anonymous items, each pairing a culture code
 * (Value) with a name shown to the user (Display), with "System" as the first entry. The list is
 * assigned in the constructor after InitializeComponent has created the combo box.
 */
using System.Windows.Controls;

namespace QuaveTix.Views.Settings
{
    public partial class AppSettingsPanel : UserControl
    {
        public AppSettingsPanel()
        {
            this.InitializeComponent();

            var comboBoxItemss = new[]
            {
                new { Value = "System", Display = "System" },
                new { Value = "en-US", Display = "English" },
                new { Value = "es", Display = "Español" },
                new { Value = "zh", Display = "简体中文" },
                new { Value = "ko", Display = "한국어" },
                new { Value = "ja", Display = "日本語" },
                new { Value = "de", Display = "Deutsch" },
                new { Value = "tr", Display = "Türkçe" },
                new { Value = "th", Display = "ไทย" },
                new { Value = "pt", Display = "Português" },
                new { Value = "fr", Display = "Français" },
                new { Value = "it", Display = "Italiano" },
                new { Value = "ru", Display = "Русский" },
                new { Value = "ms", Display = "Malay" }
            };
            // Nothing here sets DisplayMemberPath or SelectedValuePath, so how Value and Display
            // are used is decided by the XAML bindings.
            this.ComboBoxLocale.ItemsSource = comboBoxItemss;
        }
    }
}
