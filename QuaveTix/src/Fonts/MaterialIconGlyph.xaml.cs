using QuaveTix.ValueConverters;
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace QuaveTix.Fonts
{
  /// <summary>
  /// Interaction logic for MaterialIconGlyph.xaml
  /// </summary>
  public partial class MaterialIconGlyph : UserControl, INotifyPropertyChanged
  {
    public MaterialIcon Icon
    {
      get { return (MaterialIcon)GetValue(IconProperty); }
      set { if (Icon == value) return; SetValue(IconProperty, value); OnPropertyChanged("Icon"); }
    }

    /// <summary>
    /// Defaults to alert. The callback keeps IconCode in step with Icon when Icon is set through a
    /// binding or SetValue, which skip the setter.
    /// </summary>
    public static readonly DependencyProperty IconProperty = DependencyProperty.Register("Icon", typeof(MaterialIcon), typeof(MaterialIconGlyph), new PropertyMetadata(MaterialIcon.alert, new PropertyChangedCallback(PropertyChangedCallback)));

    private static void PropertyChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
      var control = d as MaterialIconGlyph;

      if (control is null || !e.Property.Name.Equals("Icon"))
        return;

      control.IconCode = control.GetIconCode(control.Icon);
      control.OnPropertyChanged("IconCode");
    }

    public event PropertyChangedEventHandler PropertyChanged;

    private string iconCode;

    public string IconCode
    {
      get { return iconCode; }
      set { if (string.Equals(iconCode, value, StringComparison.Ordinal)) return; iconCode = value; OnPropertyChanged("IconCode"); }
    }

    public MaterialIconGlyph()
    {
      // Set before InitializeComponent because the change callback does not fire for the default
      // value. Without it, bindings would first read a null code.
      IconCode = GetIconCode(Icon);
      InitializeComponent();
    }

    protected void OnPropertyChanged(string name)
    {
      PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
    }

    /// <summary>
    /// The converter gets null target type, parameter and culture. A non-string result becomes
    /// null.
    /// </summary>
    protected string GetIconCode(MaterialIcon icon)
    {
      var converter = MaterialDesignIconToIconCode.Current;
      return converter.Convert(icon, null, null, null) as string ;
    }
  }
}
