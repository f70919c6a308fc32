/*
 * Implements a reusable panel header: a heading, a search box and add, edit and delete buttons
 * whose tooltips, icons, visibility, enabled state, margin and tooltip timing are exposed as
 * dependency properties. Each CLR wrapper skips unchanged values, writes through SetValue, reads
 * the effective value back and passes the name with the before and after values to
 * PropertyChangedNotificationInterceptor, along with an action that raises PropertyChanged. Clicks
 * on the inner buttons and text changes in the inner search box are re-raised as this control's
 * own bubbling routed events, so a parent can react without referring to the inner controls. On
 * load, the four visibility properties are copied onto the named child controls.
 */
using QuaveTix.Fonts;
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using QuaveTix.ViewModels;

namespace QuaveTix.Controls
{

    /// <summary>
    /// Logique d'interaction pour LorledorPanelHeader.xaml
    /// </summary>
    public partial class LorledorPanelHeader : UserControl, INotifyPropertyChanged
    {

        /// <summary>
        /// Registered without metadata, so the default is null; the object type lets a tooltip be a
        /// string or any other content.
        /// </summary>
        public static readonly DependencyProperty AddTooltipProperty = DependencyProperty.Register
        (
            nameof(AddTooltip),
            typeof(object),
            typeof(LorledorPanelHeader)
        );
        public static readonly DependencyProperty DeleteTooltipProperty = DependencyProperty.Register
        (
            nameof(DeleteTooltip),
            typeof(object),
            typeof(LorledorPanelHeader)
        );
        public static readonly DependencyProperty EditTooltipProperty = DependencyProperty.Register
        (
            nameof(EditTooltip),
            typeof(object),
            typeof(LorledorPanelHeader)
        );
        /// <summary>
        /// Thickness arguments run left, top, right, bottom, so the default leaves five units on
        /// three sides and none at the bottom.
        /// </summary>
        public static readonly DependencyProperty PanelMarginProperty = DependencyProperty.Register
        (
            nameof(PanelMargin),
            typeof(Thickness),
            typeof(LorledorPanelHeader),
            new PropertyMetadata(new Thickness(5.0, 5.0, 5.0, 0.0))
        );
        public static readonly DependencyProperty SearchTooltipProperty = DependencyProperty.Register
        (
            nameof(SearchTooltip),
            typeof(object),
            typeof(LorledorPanelHeader)
        );
        /// <summary>
        /// Defaults to an empty string, so the getter returns "" rather than null until something
        /// else is assigned.
        /// </summary>
        public static readonly DependencyProperty HeadingProperty = DependencyProperty.Register
        (
            nameof(Heading),
            typeof(string),
            typeof(LorledorPanelHeader),
            new PropertyMetadata("")
        );
        public static readonly DependencyProperty HeadingTooltipProperty = DependencyProperty.Register
        (
            nameof(HeadingTooltip),
            typeof(object),
            typeof(LorledorPanelHeader)
        );
        /// <summary>
        /// The three button visibilities and the search box visibility all default to Visible; the
        /// Loaded handler reads these values.
        /// </summary>
        public static readonly DependencyProperty AddButtonVisibilityProperty = DependencyProperty.Register
        (
            nameof(AddButtonVisibility),
            typeof(Visibility),
            typeof(LorledorPanelHeader),
            new PropertyMetadata(Visibility.Visible)
        );
        public static readonly DependencyProperty EditButtonVisibilityProperty = DependencyProperty.Register
        (
            nameof(EditButtonVisibility),
            typeof(Visibility),
            typeof(LorledorPanelHeader),
            new PropertyMetadata(Visibility.Visible)
        );
        public static readonly DependencyProperty DeleteButtonVisibilityProperty = DependencyProperty.Register
        (
            nameof(DeleteButtonVisibility),
            typeof(Visibility),
            typeof(LorledorPanelHeader),
            new PropertyMetadata(Visibility.Visible)
        );
        /// <summary>
        /// The three enabled flags default to true, so every button starts usable unless a consumer
        /// turns it off.
        /// </summary>
        public static readonly DependencyProperty AddButtonEnabledProperty = DependencyProperty.Register
        (
            nameof(AddButtonEnabled),
            typeof(bool),
            typeof(LorledorPanelHeader),
            new PropertyMetadata(true)
        );
        public static readonly DependencyProperty EditButtonEnabledProperty = DependencyProperty.Register
        (
            nameof(EditButtonEnabled),
            typeof(bool),
            typeof(LorledorPanelHeader),
            new PropertyMetadata(true)
        );
        public static readonly DependencyProperty DeleteButtonEnabledProperty = DependencyProperty.Register
        (
            nameof(DeleteButtonEnabled),
            typeof(bool),
            typeof(LorledorPanelHeader),
            new PropertyMetadata(true)
        );
        /// <summary>
        /// The icon properties are nullable and have no metadata, so each starts as null until a
        /// consumer picks an icon.
        /// </summary>
        public static readonly DependencyProperty MaterialIconAddButtonProperty = DependencyProperty.Register
        (
            nameof(MaterialIconAddButton),
            typeof(MaterialIcon?),
            typeof(LorledorPanelHeader)
        );
        public static readonly DependencyProperty MaterialIconDeleteButtonProperty = DependencyProperty.Register
        (
            nameof(MaterialIconDeleteButton),
            typeof(MaterialIcon?),
            typeof(LorledorPanelHeader)
        );
        public static readonly DependencyProperty MaterialIconEditButtonProperty = DependencyProperty.Register
        (
            nameof(MaterialIconEditButton),
            typeof(MaterialIcon?),
            typeof(LorledorPanelHeader)
        );
        public static readonly DependencyProperty SearchBoxVisibilityProperty = DependencyProperty.Register
        (
            nameof(SearchBoxVisibility),
            typeof(Visibility),
            typeof(LorledorPanelHeader),
            new PropertyMetadata(Visibility.Visible)
        );
        public static readonly DependencyProperty SearchWatermarkProperty = DependencyProperty.Register
        (
            nameof(SearchWatermark),
            typeof(string),
            typeof(LorledorPanelHeader),
            new PropertyMetadata("")
        );
        /// <summary>
        /// Holds arbitrary extra content for the header; it defaults to null.
        /// </summary>
        public static readonly DependencyProperty AdditionalContentProperty = DependencyProperty.Register
        (
            nameof(AdditionalContent),
            typeof(Object),
            typeof(LorledorPanelHeader),
            new PropertyMetadata(null)
        );
        /// <summary>
        /// Defaults are 5000 for the duration and 400 for the delay; both are plain ints with no
        /// validation callback, so zero or negative values are stored as given.
        /// </summary>
        public static readonly DependencyProperty TooltipDurationProperty = DependencyProperty.Register
        (
            nameof(TooltipDuration),
            typeof(int),
            typeof(LorledorPanelHeader),
            new PropertyMetadata(5000)
        );
        public static readonly DependencyProperty TooltipDelayProperty = DependencyProperty.Register
        (
            nameof(TooltipDelay),
            typeof(int),
            typeof(LorledorPanelHeader),
            new PropertyMetadata(400)
        );

        /// <summary>
        /// Uses TextChangedEventHandler so subscribers get the same argument type a text box gives,
        /// and Bubble so any ancestor can handle it.
        /// </summary>
        public static readonly RoutedEvent SearchTextChangedEvent = EventManager.RegisterRoutedEvent
        (
            nameof(SearchTextChanged),
            RoutingStrategy.Bubble,
            typeof(TextChangedEventHandler),
            typeof(LorledorPanelHeader)
        );
        /// <summary>
        /// The button events carry plain RoutedEventArgs and bubble, so a handler can be attached
        /// on the header or on any element above it.
        /// </summary>
        public static readonly RoutedEvent AddButtonClickedEvent = EventManager.RegisterRoutedEvent
        (
            nameof(AddButtonClicked),
            RoutingStrategy.Bubble,
            typeof(RoutedEventHandler),
            typeof(LorledorPanelHeader)
        );
        public static readonly RoutedEvent DeleteButtonClickedEvent = EventManager.RegisterRoutedEvent
        (
            nameof(DeleteButtonClicked),
            RoutingStrategy.Bubble,
            typeof(RoutedEventHandler),
            typeof(LorledorPanelHeader)
        );
        public static readonly RoutedEvent EditButtonClickedEvent = EventManager.RegisterRoutedEvent
        (
            nameof(EditButtonClicked),
            RoutingStrategy.Bubble,
            typeof(RoutedEventHandler),
            typeof(LorledorPanelHeader)
        );


        public LorledorPanelHeader()
        {
            // Loaded is raised only after the control joins a tree, by which time
            // InitializeComponent has created EditButton, AddButton, DeleteButton and SearchText,
            // so the handler can safely touch them.
            Loaded += LorledorPanelHeader_Loaded;
            InitializeComponent();
        }


        /// <summary>
        /// The field: target places the attribute on the event's compiler-generated delegate field,
        /// because the event itself cannot carry it.
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// This overload does not raise PropertyChanged itself; it wraps the one-argument overload
        /// in an action and hands it, with the name and both values, to
        /// PropertyChangedNotificationInterceptor.Intercept, so whether and when the event fires is
        /// left to that method.
        /// </summary>
        protected void OnPropertyChanged(string propertyName, Object before, Object after)
        {
            Action a = () => OnPropertyChanged(propertyName);
            PropertyChangedNotificationInterceptor.Intercept(this, a, propertyName, before, after);
        }


        /// <summary>
        /// Every wrapper below follows one pattern. Only assignments through the wrapper reach
        /// OnPropertyChanged; XAML bindings, styles and direct SetValue calls write the dependency
        /// property without passing through this setter.
        /// </summary>
        public object AddTooltip
        {
            get { return GetValue(AddTooltipProperty); }
            set
            {
                // object.Equals is null-safe on both sides, so assigning null when the value is
                // already null returns early and nothing is notified.
                if (object.Equals(AddTooltip, value)) return;
                var before = AddTooltip;
                // SetValue stores a local value, which does not reach OnPropertyChanged on its
                // own; only the wrapper's call below does that.
                SetValue(AddTooltipProperty, value);
                // The value is read back instead of reusing value because GetValue returns the
                // effective value, which can differ from what was assigned when something of
                // higher precedence, such as an animation, is active.
                var after = AddTooltip;
                OnPropertyChanged(nameof(AddTooltip), before, after);
            }
        }

        public object DeleteTooltip
        {
            get { return GetValue(DeleteTooltipProperty); }
            set
            {
                if (object.Equals(DeleteTooltip, value)) return;
                var before = DeleteTooltip;
                SetValue(DeleteTooltipProperty, value);
                var after = DeleteTooltip;
                OnPropertyChanged(nameof(DeleteTooltip), before, after);
            }
        }

        public object EditTooltip
        {
            get { return GetValue(EditTooltipProperty); }
            set
            {
                if (object.Equals(EditTooltip, value)) return;
                var before = EditTooltip;
                SetValue(EditTooltipProperty, value);
                var after = EditTooltip;
                OnPropertyChanged(nameof(EditTooltip), before, after);
            }
        }

        public Thickness PanelMargin
        {
            get { return (Thickness)GetValue(PanelMarginProperty); }
            set
            {
                // Thickness equality compares all four sides, so assigning new Thickness(5, 5, 5,
                // 0) to a control still at its default returns here without a notification.
                if (PanelMargin == value) return;
                var before = PanelMargin;
                SetValue(PanelMarginProperty, value);
                var after = PanelMargin;
                OnPropertyChanged(nameof(PanelMargin), before, after);
            }
        }

        public object SearchTooltip
        {
            get { return GetValue(SearchTooltipProperty); }
            set
            {
                if (object.Equals(SearchTooltip, value)) return;
                var before = SearchTooltip;
                SetValue(SearchTooltipProperty, value);
                var after = SearchTooltip;
                OnPropertyChanged(nameof(SearchTooltip), before, after);
            }
        }

        public string Heading
        {
            get { return (string)GetValue(HeadingProperty); }
            set
            {
                // string.Equals is an ordinal comparison in which null and "" differ, so assigning
                // null to a heading still at its default "" passes this check and reports before
                // as "" and after as null.
                if (string.Equals(Heading, value)) return;
                var before = Heading;
                SetValue(HeadingProperty, value);
                var after = Heading;
                OnPropertyChanged(nameof(Heading), before, after);
            }
        }

        public object HeadingTooltip
        {
            get { return GetValue(HeadingTooltipProperty); }
            set
            {
                if (object.Equals(HeadingTooltip, value)) return;
                var before = HeadingTooltip;
                SetValue(HeadingTooltipProperty, value);
                var after = HeadingTooltip;
                OnPropertyChanged(nameof(HeadingTooltip), before, after);
            }
        }

        public Visibility AddButtonVisibility
        {
            get { return (Visibility)GetValue(AddButtonVisibilityProperty); }
            set
            {
                // Enum comparison by value; assigning Visible while the value is already Visible
                // returns early.
                if (AddButtonVisibility == value) return;
                var before = AddButtonVisibility;
                SetValue(AddButtonVisibilityProperty, value);
                var after = AddButtonVisibility;
                OnPropertyChanged(nameof(AddButtonVisibility), before, after);
            }
        }

        public Visibility EditButtonVisibility
        {
            get { return (Visibility)GetValue(EditButtonVisibilityProperty); }
            set
            {
                if (EditButtonVisibility == value) return;
                var before = EditButtonVisibility;
                SetValue(EditButtonVisibilityProperty, value);
                var after = EditButtonVisibility;
                OnPropertyChanged(nameof(EditButtonVisibility), before, after);
            }
        }

        public Visibility DeleteButtonVisibility
        {
            get { return (Visibility)GetValue(DeleteButtonVisibilityProperty); }
            set
            {
                if (DeleteButtonVisibility == value) return;
                var before = DeleteButtonVisibility;
                SetValue(DeleteButtonVisibilityProperty, value);
                var after = DeleteButtonVisibility;
                OnPropertyChanged(nameof(DeleteButtonVisibility), before, after);
            }
        }

        public bool AddButtonEnabled
        {
            get { return (bool)GetValue(AddButtonEnabledProperty); }
            set
            {
                // Unlike the other wrappers, these bool setters box before and after into the
                // object parameters of OnPropertyChanged.
                if (AddButtonEnabled == value) return;
                var before = AddButtonEnabled;
                SetValue(AddButtonEnabledProperty, value);
                var after = AddButtonEnabled;
                OnPropertyChanged(nameof(AddButtonEnabled), before, after);
            }
        }

        public bool EditButtonEnabled
        {
            get { return (bool)GetValue(EditButtonEnabledProperty); }
            set
            {
                if (EditButtonEnabled == value) return;
                var before = EditButtonEnabled;
                SetValue(EditButtonEnabledProperty, value);
                var after = EditButtonEnabled;
                OnPropertyChanged(nameof(EditButtonEnabled), before, after);
            }
        }

        public bool DeleteButtonEnabled
        {
            get { return (bool)GetValue(DeleteButtonEnabledProperty); }
            set
            {
                if (DeleteButtonEnabled == value) return;
                var before = DeleteButtonEnabled;
                SetValue(DeleteButtonEnabledProperty, value);
                var after = DeleteButtonEnabled;
                OnPropertyChanged(nameof(DeleteButtonEnabled), before, after);
            }
        }

        public MaterialIcon? MaterialIconAddButton
        {
            get { return (MaterialIcon?)GetValue(MaterialIconAddButtonProperty); }
            set
            {
                // Nullable equality: null equals null, a value never equals null, and two values
                // compare by their underlying value, so switching from no icon to an icon always
                // notifies.
                if (MaterialIconAddButton == value) return;
                var before = MaterialIconAddButton;
                SetValue(MaterialIconAddButtonProperty, value);
                var after = MaterialIconAddButton;
                OnPropertyChanged(nameof(MaterialIconAddButton), before, after);
            }
        }

        public MaterialIcon? MaterialIconDeleteButton
        {
            get { return (MaterialIcon?)GetValue(MaterialIconDeleteButtonProperty); }
            set
            {
                if (MaterialIconDeleteButton == value) return;
                var before = MaterialIconDeleteButton;
                SetValue(MaterialIconDeleteButtonProperty, value);
                var after = MaterialIconDeleteButton;
                OnPropertyChanged(nameof(MaterialIconDeleteButton), before, after);
            }
        }

        public MaterialIcon? MaterialIconEditButton
        {
            get { return (MaterialIcon?)GetValue(MaterialIconEditButtonProperty); }
            set
            {
                if (MaterialIconEditButton == value) return;
                var before = MaterialIconEditButton;
                SetValue(MaterialIconEditButtonProperty, value);
                var after = MaterialIconEditButton;
                OnPropertyChanged(nameof(MaterialIconEditButton), before, after);
            }
        }

        public Visibility SearchBoxVisibility
        {
            get { return (Visibility)GetValue(SearchBoxVisibilityProperty); }
            set
            {
                if (SearchBoxVisibility == value) return;
                var before = SearchBoxVisibility;
                SetValue(SearchBoxVisibilityProperty, value);
                var after = SearchBoxVisibility;
                OnPropertyChanged(nameof(SearchBoxVisibility), before, after);
            }
        }

        public string SearchWatermark
        {
            get { return (string)GetValue(SearchWatermarkProperty); }
            set
            {
                // The same ordinal rule as Heading applies, so null and the default "" count as
                // different.
                if (string.Equals(SearchWatermark, value)) return;
                var before = SearchWatermark;
                SetValue(SearchWatermarkProperty, value);
                var after = SearchWatermark;
                OnPropertyChanged(nameof(SearchWatermark), before, after);
            }
        }

        public object AdditionalContent
        {
            get { return GetValue(AdditionalContentProperty); }
            set
            {
                // The comparison goes through the content's own Equals override when one exists,
                // so two distinct objects that report equality are treated as no change.
                if (object.Equals(AdditionalContent, value)) return;
                var before = AdditionalContent;
                SetValue(AdditionalContentProperty, value);
                var after = AdditionalContent;
                OnPropertyChanged(nameof(AdditionalContent), before, after);
            }
        }

        public int TooltipDuration
        {
            get { return (int)GetValue(TooltipDurationProperty); }
            set
            {
                // No range check here either; any int that differs from the current value is
                // stored and reported.
                if (TooltipDuration == value) return;
                var before = TooltipDuration;
                SetValue(TooltipDurationProperty, value);
                var after = TooltipDuration;
                OnPropertyChanged(nameof(TooltipDuration), before, after);
            }
        }

        public int TooltipDelay
        {
            get { return (int)GetValue(TooltipDelayProperty); }
            set
            {
                if (TooltipDelay == value) return;
                var before = TooltipDelay;
                SetValue(TooltipDelayProperty, value);
                var after = TooltipDelay;
                OnPropertyChanged(nameof(TooltipDelay), before, after);
            }
        }


        /// <summary>
        /// Pushes the four visibility values onto the inner controls as they stand at load time; a
        /// later change to these properties is not applied by this method. Because Loaded fires
        /// again if the control is removed and re-added to a tree, the current values are reapplied
        /// then.
        /// </summary>
        private void LorledorPanelHeader_Loaded(object sender, RoutedEventArgs e)
        {
            // Assigning the Visibility property directly sets a local value on the child, which
            // replaces any value the child would otherwise take from its XAML.
            EditButton.Visibility = EditButtonVisibility;
            AddButton.Visibility = AddButtonVisibility;
            DeleteButton.Visibility = DeleteButtonVisibility;
            SearchText.Visibility = SearchBoxVisibility;
        }

        private void SearchText_TextChanged(object sender, TextChangedEventArgs e)
        {

            // A new argument object is needed because the routed event it carries is fixed at
            // construction; copying UndoAction and Changes keeps the details of the edit available
            // to outer handlers.
            var eventArg = new TextChangedEventArgs(SearchTextChangedEvent, e.UndoAction, e.Changes)
            {
                Source = sender
            };
            // The inner TextChanged argument is not marked handled, so it keeps bubbling on its
            // own; an ancestor listening for both events sees two notifications per edit.
            RaiseEvent(eventArg);
        }

        private void AddButton_Click(object sender, RoutedEventArgs e)
        {
            // Source is left unset, so RaiseEvent makes this header the source; the inner Click is
            // not marked handled and still bubbles separately, so an ancestor handling
            // Button.Click also receives it.
            var eventArg = new RoutedEventArgs(AddButtonClickedEvent);
            RaiseEvent(eventArg);
        }

        private void DeleteButton_Click(object sender, RoutedEventArgs e)
        {
            // Same re-raise as AddButton_Click, but for the delete button's routed event.
            var eventArg = new RoutedEventArgs(DeleteButtonClickedEvent);
            RaiseEvent(eventArg);
        }

        private void EditButton_Click(object sender, RoutedEventArgs e)
        {
            // Same re-raise as AddButton_Click, but for the edit button's routed event.
            var eventArg = new RoutedEventArgs(EditButtonClickedEvent);
            RaiseEvent(eventArg);
        }

        /// <summary>
        /// The accessors store handlers in the element's routed-event handler store rather than in
        /// a delegate field, so the handlers run when RaiseEvent passes through this element;
        /// adding the same handler twice makes it run twice.
        /// </summary>
        public event TextChangedEventHandler SearchTextChanged
        {
            add { AddHandler(SearchTextChangedEvent, value); }
            remove { RemoveHandler(SearchTextChangedEvent, value); }
        }

        /// <summary>
        /// Raised only by AddButton_Click, after a click on the inner add button.
        /// </summary>
        public event RoutedEventHandler AddButtonClicked
        {
            add { AddHandler(AddButtonClickedEvent, value); }
            remove { RemoveHandler(AddButtonClickedEvent, value); }
        }

        /// <summary>
        /// Raised only by DeleteButton_Click, after a click on the inner delete button.
        /// </summary>
        public event RoutedEventHandler DeleteButtonClicked
        {
            add { AddHandler(DeleteButtonClickedEvent, value); }
            remove { RemoveHandler(DeleteButtonClickedEvent, value); }
        }

        /// <summary>
        /// Raised only by EditButton_Click, after a click on the inner edit button.
        /// </summary>
        public event RoutedEventHandler EditButtonClicked
        {
            add { AddHandler(EditButtonClickedEvent, value); }
            remove { RemoveHandler(EditButtonClickedEvent, value); }
        }
    }
}
