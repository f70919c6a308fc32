/*
 * Declares a recipe record with id, name, number and type fields, the location numbers it applies
 * to, and its manual presets.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace BrivaTia.v200.Concretes
{
    public interface IRecipe : INotifyPropertyChanged
    {
        string id { get; set; }
        ObservableCollection<int> locations { get; set; }
        /// <summary>
        /// ObservableCollection raises change events when presets are added or removed.
        /// </summary>
        ObservableCollection<ManualPreset> manualPresets { get; set; }
        string name { get; set; }
        int recipeNumber { get; set; }
        string recipeType { get; set; }
        string type { get; set; }
    }
}
