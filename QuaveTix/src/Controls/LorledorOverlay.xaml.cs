/*
 * Shows stacked panels on a Canvas laid over the window and collapses that layer once no panel is
 * left. ShowOverlay pushes a panel, placing it just below the last login panel if one is open, and
 * turns off hit testing on the non-login panels beneath. HideOverlay removes a panel, makes the
 * new top panel clickable again and runs the removed panel's one-time callback. Panels are
 * re-centered whenever they or the canvas change size. Automatic logout stays disabled while any
 * panel is open.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using QuaveTix.Authentication;
using QuaveTix.ViewModels;
using QuaveTix.Views;
using QuaveTix.Views.UserAuthentication;
using Telerik.Windows.Controls;

namespace QuaveTix.Controls
{
    public partial class LorledorOverlay : UserControl, INotifyPropertyChanged
    {
        private bool isLoginWindowOpen;
        /// <summary>
        /// Static, so every LorledorOverlay instance shares one panel stack; lockObject guards it.
        /// Order in this list matches the order of the Canvas children.
        /// </summary>
        private static readonly List<(UserControl control, Action oneTimeCallback)> overlays = new List<(UserControl, Action)>();
        private static readonly object lockObject = new object();
        public bool IsLoginWindowOpen
        {
            get => isLoginWindowOpen;
            set
            {
                // Equal values return early, so notifications go out only on a real change,
                // carrying the old and new flag.
                if (isLoginWindowOpen == value) return;
                var beforeIsLoginWindowOpen = IsLoginWindowOpen;
                isLoginWindowOpen = value;
                var afterIsLoginWindowOpen = IsLoginWindowOpen;
                OnPropertyChanged(nameof(IsLoginWindowOpen), beforeIsLoginWindowOpen, afterIsLoginWindowOpen);
            }
        }

        public LorledorOverlay()
        {
            InitializeComponent();
        }

        public void ShowOverlay(UserControl childControl, Action callback = null)
        {
            lock (lockObject)
            {
                // A control already in the stack is ignored, so its first callback is kept and no
                // second SizeChanged handler is attached.
                if (overlays.Any(o => o.control == childControl))
                {
                    return;
                }
                
                // insertIndex ends as the index of the last login panel, or -1 if there is none;
                // for example, a list of [A, Login] gives 1, so a new panel lands between them and
                // Login stays last.
                var insertIndex = -1;
                for (var index = 0; index < overlays.Count; index++)
                {
                    var overlayChildControl = overlays[index].control;
                    if (overlayChildControl is null) continue;
                    if (overlayChildControl is UserLoginControl)
                    {
                        insertIndex = index;
                    }
                    else
                    {
                        // Login panels keep hit testing; every other existing panel stops taking
                        // clicks.
                        overlayChildControl.IsHitTestVisible = false;
                    }
                }

                childControl.SizeChanged += ChildControl_OnSizeChanged;
                if (insertIndex == -1)
                {
                    overlays.Add((childControl, callback));
                    OverlayContent.Children.Add(childControl);

                    if (childControl is UserLoginControl) IsLoginWindowOpen = true;
                    // After a 0.1 second delay off the UI thread, the dispatcher focuses the first
                    // focusable, visible and enabled descendant of the new panel.
                    Task.Run(async () =>
                    {
                        await Task.Delay(TimeSpan.FromSeconds(0.1));
                        Application.Current.Dispatcher.Invoke(() => childControl.ChildrenOfType<UIElement>()
                            ?.FirstOrDefault(uiElement =>
                                uiElement.Focusable && uiElement.Visibility == Visibility.Visible &&
                                uiElement.IsEnabled)?.Focus());
                    });
                }
                else
                {
                    // The list and the Canvas children are inserted at the same index, keeping
                    // their orders aligned; a panel placed under a login panel gets no focus
                    // attempt.
                    overlays.Insert(insertIndex, (childControl, callback));
                    OverlayContent.Children.Insert(insertIndex, childControl);
                }

                Overlay.Visibility = Visibility.Visible;
                
                AuthenticationService.Current.TemporarilyDisableAutoLogout = true;
            }
        }

        public void HideOverlay(UserControl childControl)
        {
            Action callback;
            lock (lockObject)
            {
                (UserControl control, Action oneTimeCallback) = overlays.FirstOrDefault(o => o.control == childControl);
                if (control is not null)
                {
                    control.SizeChanged -= ChildControl_OnSizeChanged;
                    // Remove matches the whole tuple, so the callback is captured in the same
                    // expression that identifies the entry.
                    overlays.Remove((control, callback = oneTimeCallback));
                    OverlayContent.Children.Remove(control);
                    if (control is UserLoginControl) IsLoginWindowOpen = false;
                }
                else
                {
                    callback = null;
                }

                // On an empty list, LastOrDefault yields a default tuple with a null control,
                // which leads to the reset branch.
                var (latestOverlayChildControl, _) = overlays.LastOrDefault();
                if (latestOverlayChildControl is not null)
                {
                    latestOverlayChildControl.IsHitTestVisible = true;
                    Task.Run(async () =>
                    {
                        await Task.Delay(TimeSpan.FromSeconds(0.1));
                        Application.Current.Dispatcher.Invoke(() =>
                            latestOverlayChildControl.ChildrenOfType<UIElement>()?.FirstOrDefault(uiElement =>
                                uiElement.Focusable && uiElement.Visibility == Visibility.Visible &&
                                uiElement.IsEnabled)?.Focus());
                    });
                }
                else
                {
                    // :NOTE: since there isn't any Overlay controls currently showing, reset back to auto logout behavior
                    AuthenticationService.Current.TemporarilyDisableAutoLogout = false;
                    Overlay.Visibility = Visibility.Collapsed;
                }
            }

            // The callback runs after the lock is released, and only once, because its entry is
            // gone and a later hide of the same control finds nothing.
            callback?.Invoke();
        }

        private void OverlayContent_OnSizeChanged(object sender, SizeChangedEventArgs e)
        {
            lock (lockObject)
            {
                // A canvas resize moves every open panel, not only the top one.
                foreach ((UserControl control, _) in overlays) CenterControlOnCanvas(control);
            }
        }

        private void ChildControl_OnSizeChanged(object sender, SizeChangedEventArgs e) =>
            CenterControlOnCanvas(sender as UserControl);

        private void CenterControlOnCanvas(FrameworkElement childControl)
        {
            // For example, an 800-wide overlay and a 300-wide panel give a left of (800 - 300) / 2
            // = 250; a panel wider than the overlay gets a negative offset and overhangs both
            // sides equally.
            Canvas.SetLeft(childControl, (Overlay.ActualWidth - childControl.ActualWidth) / 2f);
            Canvas.SetTop(childControl, (Overlay.ActualHeight - childControl.ActualHeight) / 2f);
        }
        
        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            var handler = PropertyChanged;
            if (handler is not null) handler(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Rather than raising the event directly, this hands the old and new values and a delegate
        /// that raises PropertyChanged to the interceptor.
        /// </summary>
        protected void OnPropertyChanged(string propertyName, object before, object after)
        {
            PropertyChangedNotificationInterceptor.Intercept(
                this,
                () => OnPropertyChanged(propertyName),
                propertyName, before, after);
        }
        #endregion
    }
}
