/*
 * Extends RadWindow into a fixed-size window without minimize or maximize buttons, with bindable
 * header visibility and header font size. When the template provides an About button, its clicks
 * are re-raised as the window's own OnAboutClicked routed event. AboutIsEnabled defaults to false,
 * and this class never reads it itself.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Shell;
using Telerik.Windows.Controls;

namespace QuaveTix.Controls
{
    public class LorledorWindow : RadWindow
    {
        /// <summary>
        /// Null until OnApplyTemplate runs, and it stays null if the template has no matching
        /// RadButton.
        /// </summary>
        private RadButton btnAbout;

        public static readonly DependencyProperty HeaderVisibilityProperty =
            DependencyProperty.Register(nameof(HeaderVisibility), typeof(Visibility), typeof(LorledorWindow),
                new PropertyMetadata(Visibility.Visible));

        public Visibility HeaderVisibility
        {
            get { return (Visibility)GetValue(HeaderVisibilityProperty); }
            set { SetValue(HeaderVisibilityProperty, value); }
        }
        public static readonly DependencyProperty HeaderFontSizeProperty =
            DependencyProperty.Register(nameof(HeaderFontSize), typeof(double), typeof(LorledorWindow),
                new PropertyMetadata(20.0));
        public double HeaderFontSize
        {
            get { return (double)GetValue(HeaderFontSizeProperty); }
            set { SetValue(HeaderFontSizeProperty, value); }
        }

        public static readonly DependencyProperty AboutIsEnabledProperty =
            DependencyProperty.Register(nameof(AboutIsEnabled), typeof(bool), typeof(LorledorWindow),
                new PropertyMetadata(false));

        public bool AboutIsEnabled
        {
            get { return (bool)GetValue(AboutIsEnabledProperty); }
            set { SetValue(AboutIsEnabledProperty, value); }
        }

        /// <summary>
        /// Direct routing means only handlers attached to this window receive the event; it does
        /// not bubble to ancestors.
        /// </summary>
        public static readonly RoutedEvent OnAboutClickedEvent = EventManager.RegisterRoutedEvent(
            name: "OnAboutClicked",
            routingStrategy: RoutingStrategy.Direct,
            handlerType: typeof(RoutedEventHandler),
            ownerType: typeof(LorledorWindow)
        );
        public event RoutedEventHandler OnAboutClicked
        {
            add { AddHandler(OnAboutClickedEvent, value); }
            remove { RemoveHandler(OnAboutClickedEvent, value); }
        }


        /// <summary>
        /// The default style comes from the application resource keyed by this type. FindResource
        /// throws if no such resource exists, so the resource must be loaded before the type is
        /// first used.
        /// </summary>
        static LorledorWindow()
        {
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(LorledorWindow),
                new FrameworkPropertyMetadata
                {
                    DefaultValue = Application.Current.FindResource(typeof(LorledorWindow))
                });
        }

        public LorledorWindow()
        {
            HideMinimizeButton = true;
            HideMaximizeButton = true;
            ResizeMode = ResizeMode.NoResize;
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // The as cast gives null when the part is missing or is not a RadButton, so a template
            // may leave the button out.
            btnAbout = GetTemplateChild("PART_AboutButton") as RadButton;
            if (btnAbout != null)
            {
                btnAbout.Click += AboutButton_Clicked;
            }
        }

        private void AboutButton_Clicked(object sender, RoutedEventArgs e)
        {
           // RaiseEvent sets the event's source to this window, so handlers see the window rather
           // than the inner button.
           RaiseEvent(new RoutedEventArgs(OnAboutClickedEvent));
        }
    }
}
