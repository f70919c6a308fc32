/*
 * WPF user control base that exposes its panel kind as the PanelType dependency property, with
 * Dashboard as the default.
 */
using System.Windows;
using System.Windows.Controls;

namespace QuaveTix.Controls.MainPanel
{
    public class LorledorMainPanel : UserControl
    {
        public static readonly DependencyProperty PanelTypeProperty =
            DependencyProperty.Register(nameof(PanelType), typeof(MainPanelType), typeof(LorledorMainPanel),
                new PropertyMetadata(MainPanelType.Dashboard));

        public MainPanelType PanelType
        {
            get => (MainPanelType)GetValue(PanelTypeProperty);
            // Only the protected constructor writes this value, so a derived panel fixes its type
            // at construction, while the public constructor leaves Dashboard.
            private set => SetValue(PanelTypeProperty, value);
        }

        public LorledorMainPanel()
        {
        }

        protected LorledorMainPanel(MainPanelType panelType)
        {
            PanelType = panelType;
        }
    }
}
