// Stand-in for Telerik UI for WPF: RadWindow, written from QuaveTix's callers (LorledorWindow and the
// window views, Helpers/TelerikRadWindowExt). A window-like content control: Show/ShowDialog host it
// in a WPF Window, Close asks OnClosing first, Closed follows.
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace Telerik.Windows.Controls
{
    public class RadWindow : HeaderedContentControl
    {
        public static readonly DependencyProperty WindowStartupLocationProperty =
            DependencyProperty.Register(nameof(WindowStartupLocation), typeof(WindowStartupLocation), typeof(RadWindow),
                new PropertyMetadata(WindowStartupLocation.Manual));

        public static readonly DependencyProperty SizeToContentProperty =
            DependencyProperty.Register(nameof(SizeToContent), typeof(SizeToContent), typeof(RadWindow),
                new PropertyMetadata(SizeToContent.Manual));

        public static readonly DependencyProperty ResizeModeProperty =
            DependencyProperty.Register(nameof(ResizeMode), typeof(ResizeMode), typeof(RadWindow),
                new PropertyMetadata(ResizeMode.CanResize));

        public static readonly DependencyProperty IconProperty =
            DependencyProperty.Register(nameof(Icon), typeof(object), typeof(RadWindow));

        public static readonly DependencyProperty HideMinimizeButtonProperty =
            DependencyProperty.Register(nameof(HideMinimizeButton), typeof(bool), typeof(RadWindow));

        public static readonly DependencyProperty HideMaximizeButtonProperty =
            DependencyProperty.Register(nameof(HideMaximizeButton), typeof(bool), typeof(RadWindow));

        private Window host;
        private bool closing;

        public WindowStartupLocation WindowStartupLocation
        {
            get => (WindowStartupLocation)GetValue(WindowStartupLocationProperty);
            set => SetValue(WindowStartupLocationProperty, value);
        }

        public SizeToContent SizeToContent
        {
            get => (SizeToContent)GetValue(SizeToContentProperty);
            set => SetValue(SizeToContentProperty, value);
        }

        public ResizeMode ResizeMode
        {
            get => (ResizeMode)GetValue(ResizeModeProperty);
            set => SetValue(ResizeModeProperty, value);
        }

        /// <summary>The window's icon (an Image, as the callers give it).</summary>
        public object Icon
        {
            get => GetValue(IconProperty);
            set => SetValue(IconProperty, value);
        }

        public bool HideMinimizeButton
        {
            get => (bool)GetValue(HideMinimizeButtonProperty);
            set => SetValue(HideMinimizeButtonProperty, value);
        }

        public bool HideMaximizeButton
        {
            get => (bool)GetValue(HideMaximizeButtonProperty);
            set => SetValue(HideMaximizeButtonProperty, value);
        }

        /// <summary>The window the host window is owned by.</summary>
        public Window Owner { get; set; }

        /// <summary>The answer of a dialog: set by the window's code, or false when cancelled.</summary>
        public bool? DialogResult { get; set; }

        /// <summary>Raised once the window has closed.</summary>
        public event EventHandler<WindowClosedEventArgs> Closed;

        /// <summary>Asked before the window closes: true lets it close, false keeps it open.</summary>
        protected virtual bool OnClosing()
        {
            return true;
        }

        /// <summary>Shows the window in a host WPF Window and returns at once.</summary>
        public void Show()
        {
            CreateHost().Show();
        }

        /// <summary>Shows the window modally in a host WPF Window; returns when it has closed.</summary>
        public void ShowDialog()
        {
            CreateHost().ShowDialog();
        }

        /// <summary>Brings the host window to the front.</summary>
        public void BringToFront()
        {
            host?.Activate();
        }

        /// <summary>Closes the window unless OnClosing refuses.</summary>
        public void Close()
        {
            if (host != null)
            {
                // The host's Closing event asks OnClosing.
                host.Close();
                return;
            }
            if (OnClosing())
            {
                RaiseClosed();
            }
        }

        private Window CreateHost()
        {
            host = new Window
            {
                Content = this,
                Title = Header?.ToString(),
                Owner = Owner,
                WindowStartupLocation = WindowStartupLocation,
                SizeToContent = SizeToContent,
                ResizeMode = ResizeMode,
                Icon = (Icon as System.Windows.Controls.Image)?.Source,
            };
            host.Closing += Host_Closing;
            host.Closed += Host_Closed;
            return host;
        }

        private void Host_Closing(object sender, CancelEventArgs e)
        {
            if (closing)
            {
                return;
            }
            closing = true;
            try
            {
                e.Cancel = !OnClosing();
            }
            finally
            {
                closing = false;
            }
        }

        private void Host_Closed(object sender, EventArgs e)
        {
            var closedHost = host;
            host = null;
            closedHost.Content = null;
            // A cancel button (IsCancel) closes a modal host with DialogResult false.
            if (DialogResult == null && closedHost.DialogResult == false)
            {
                DialogResult = false;
            }
            RaiseClosed();
        }

        private void RaiseClosed()
        {
            Closed?.Invoke(this, new WindowClosedEventArgs());
        }
    }

    /// <summary>That a RadWindow has closed (its handler reads nothing from it).</summary>
    public class WindowClosedEventArgs : EventArgs
    {
    }
}
