/*
 * Builds a list of checkable location entries for a certification, taken from the locations
 * selected on the certification's current group, and rebuilds that list whenever the selected
 * group is swapped or the group raises any property change. The constructor subscribes to events
 * on both the certification view model and its group, so Close must be called to detach those
 * handlers. Each entry reads its initial checked state from the certification and pushes checks
 * and unchecks back to it.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using QuaveTix.Annotations;
using QuaveTix.ViewModels.Groups;
using QuaveTix.ViewModels.Locations;

namespace QuaveTix.ViewModels
{
  public class CertificationLocationSelectionViewModel : INotifyPropertyChanged
  {
    private readonly CertificationViewModel target;
    private GroupViewModel group;
    private ObservableCollection<CertificationSelectableLocations> availableLocations;

    public CertificationLocationSelectionViewModel(CertificationViewModel target)
    {
      this.target = target;
      group = target.SelectedGroup;
      // Any property change on the group rebuilds the whole list, so every entry re-reads its
      // checked state from the certification.
      group.PropertyChanged += GroupOnPropertyChanged;
      this.target.PropertyChanged += TargetOnPropertyChanged;
      GetLocations();
    }

    /// <summary>
    /// Detaches from whichever group is current at the time, since the group field follows
    /// SelectedGroup changes.
    /// </summary>
    public void Close()
    {
      group.PropertyChanged -= GroupOnPropertyChanged;
      target.PropertyChanged -= TargetOnPropertyChanged;
    }

    private void TargetOnPropertyChanged(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
    {
      if (sender is CertificationViewModel && propertyChangedEventArgs.PropertyName == nameof(CertificationViewModel.SelectedGroup))
      {
        group.PropertyChanged -= GroupOnPropertyChanged;
        // The list is built from target.SelectedGroup directly rather than the group field, so it
        // already reflects the new group before the field is reassigned.
        GetLocations();
        group = target.SelectedGroup;
        group.PropertyChanged += GroupOnPropertyChanged;
      }
    }

    private void GroupOnPropertyChanged(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
    {
      GetLocations();
    }

    public void GetLocations()
    {
      var availableLocations = target.SelectedGroup.SelectedLocations.Select(selectedGroupLocation => new CertificationSelectableLocations(selectedGroupLocation, target));
      AvailableLocations = new ObservableCollection<CertificationSelectableLocations>(availableLocations);
    }

    public ObservableCollection<CertificationSelectableLocations> AvailableLocations
    {
      get => availableLocations;
      set
      {
        // Assigning the same collection instance returns early, so no change notification is sent.
        if (Equals(availableLocations, value)) return;
        var before = AvailableLocations;
        availableLocations = value;
        var after = AvailableLocations;
        OnPropertyChanged(nameof(AvailableLocations), before, after);
      }
    }

    [field: NonSerialized]
    public event PropertyChangedEventHandler PropertyChanged;

    protected void RaisePropertyChanged(string propertyName)
    {
      PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }

    protected void OnPropertyChanged(string propertyName, object before, object after)
    {
      // The interceptor gets a callback that raises PropertyChanged, along with the old and new
      // collections.
      PropertyChangedNotificationInterceptor.Intercept(this, () => RaisePropertyChanged(propertyName), propertyName, before, after);
    }

    public class CertificationSelectableLocations
    {
      private readonly CertificationViewModel target;
      private bool selected;

      public CertificationSelectableLocations(LocationViewModel locationViewModel, CertificationViewModel target)
      {
        Location = locationViewModel;
        this.target = target;
        // An entry starts checked when its LocationNumber appears in the certification's
        // locations, e.g. number 5 with locations containing 5.
        selected = target.Certification.locations.Contains(Location.LocationNumber);
      }

      public LocationViewModel Location { get; private set; }

      public bool Selected
      {
        get => selected;
        set
        {
          // Acting only on a real change keeps AddLocation and RemoveLocation from being called
          // for a repeated value.
          if (value != selected)
          {
            selected = value;
            if (selected)
            {
              target.AddLocation(Location);
            }
            else
            {
              if (!target.RemoveLocation(Location))
              {
                // A refused removal puts the entry back to checked, so it keeps matching the
                // certification.
                selected = true;
              }
            }
          }
        }
      }
    }
  }
}
