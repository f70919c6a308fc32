/*
 * Shows GridEnvironmental only when an environmental alarm parameter can be found, checking again
 * on each DataContext change. It looks first at the DataContext itself when that is an
 * ICustomChannelSettings. Failing that, it looks at the nearest RecipeSettingsPanel ancestor's
 * selected location or its selected location preset. If none has one, the grid is collapsed.
 */
using System.Windows.Controls;
using QuaveTix.Views.ApexConfigView.Recipes.Settings;
using Telerik.Windows.Controls;
using QuaveTix.ViewModels;

namespace QuaveTix.Views.ApexConfigView.Controls.ChannelSettings
{
  public partial class CustomChannelSettings : UserControl
  {
    public CustomChannelSettings()
    {
      InitializeComponent();
      DataContextChanged += OnDataContextChanged;
    }

    private void OnDataContextChanged(object sender,
      System.Windows.DependencyPropertyChangedEventArgs e)
    {
      var visibility = System.Windows.Visibility.Collapsed;

      var dataContext = DataContext as ICustomChannelSettings;

      // Environmental settings in recipe and location populate this.
      // otherwise it's a channel template.
      if (dataContext?.EnvironmentalAlarmParam != null)
        visibility = System.Windows.Visibility.Visible;
      else
      {
        // Null when the control has no RecipeSettingsPanel ancestor, which leaves the grid
        // collapsed.
        var recipePanel = this.ParentOfType<RecipeSettingsPanel>();
        if (recipePanel != null
            && (recipePanel.RecipeSettingsLocationPanel?.SelectedLocation
                  ?.EnvironmentalAlarmParam != null
                || recipePanel.SelectedLocationPreset?.EnvironmentalAlarmParam !=
                null
               ))
          visibility = System.Windows.Visibility.Visible;
      }

      GridEnvironmental.Visibility = visibility;
    }
  }
}
