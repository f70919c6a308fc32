using QuaveTix.ViewModels;
using System;
using System.Windows;
using System.Windows.Controls;

namespace QuaveTix.Controls
{
  /// <summary>
  /// Interaction logic for LorledorToolTip.xaml
  /// </summary>
  public partial class LorledorToolTip : UserControl, System.ComponentModel.INotifyPropertyChanged
  {
    /// <summary>
    /// No change callbacks are registered. Notifications come only from the CLR setters below, not
    /// from bindings or SetValue.
    /// </summary>
    public static readonly DependencyProperty HeadingProperty = DependencyProperty.Register("Heading", typeof(string), typeof(LorledorToolTip), new PropertyMetadata(propertyChangedCallback: null));
    public static readonly DependencyProperty MessageProperty = DependencyProperty.Register("Message", typeof (string), typeof (LorledorToolTip), new PropertyMetadata(propertyChangedCallback: null));

    public string Heading
    {
      get { return (string)GetValue(HeadingProperty); }
      // Ordinally equal values raise nothing. The old and new values are read through GetValue and
      // handed on with the notification.
      set { if (string.Equals(Heading, value, StringComparison.Ordinal)) return; var before = this.Heading; SetValue(HeadingProperty, value); var after = this.Heading; OnPropertyChanged("Heading", before, after); }
    }

    public string Message
    {
      get { return (string)GetValue(MessageProperty); }
      set { if (string.Equals(Message, value, StringComparison.Ordinal)) return; var before = this.Message; SetValue(MessageProperty, value); var after = this.Message; OnPropertyChanged("Message", before, after); }
    }

    public LorledorToolTip()
    {
      InitializeComponent();
    }


    /// <summary>
    /// Applies NonSerialized to the event's backing field, so subscribed handlers are not
    /// serialized with the control.
    /// </summary>
    [field: NonSerialized]
    public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

    protected void OnPropertyChanged(string propertyName)
    {
      this.PropertyChanged?.Invoke(this, new global::System.ComponentModel.PropertyChangedEventArgs(propertyName));
    }
    /// <summary>
    /// Goes through PropertyChangedNotificationInterceptor.Intercept with the raise action and both
    /// values. Whether and when PropertyChanged fires depends on that call.
    /// </summary>
    protected void OnPropertyChanged(string propertyName, object before, object after)
    {
      PropertyChangedNotificationInterceptor.Intercept(this, () => OnPropertyChanged(propertyName), propertyName, before, after);
    }
  }
}
