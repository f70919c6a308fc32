/*
 * Wraps a Location model so the UI can edit its number, name, group and preset, writing number and
 * name straight into the model. Group changes go through MoveToGroup, which keeps the group view
 * models' selected lists, the groups' stored location numbers and the model's group list in step.
 * GroupDeleted and PresetDeleted renumber the stored references after a deletion so they still
 * point at the right entries. Validation requires a non-empty name.
 */
using BrivaTia.v200.Concretes;
using QuaveTix.Helpers;
using QuaveTix.ViewModels.Groups;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Windows;

namespace QuaveTix.ViewModels.Locations
{
    public class LocationViewModel : ValidationViewModel
    {
        #region Full Properties

        private GroupViewModel group;
        private PresetViewModel preset;

        #endregion


        #region Constructors

        public LocationViewModel(Location location)
        {
            Location = location;
        }

        #endregion


        #region Properties

        public GroupViewModel Group
        {
            get => group;
            set
            {
                // A null value passes this check but is not moved, so Group keeps its old value.
                // MoveToGroup may also refuse, and a successful move raises its own Group
                // notification, so the change is reported twice.
                if (Equals(group, value))
                    return;
                var oldValue = Group;
                if (value != null)
                {
                    MoveToGroup(value);
                }

                var newValue = Group;
                OnPropertyChanged(nameof(Group), oldValue, newValue);
            }
        }

        public PresetViewModel Preset
        {
            get => preset;
            set
            {
                if (preset == value)
                    return;
                var old = preset;
                var oldValue = Preset;
                preset = value;
                var newValue = Preset;
                OnPropertyChanged(nameof(Preset), oldValue, newValue);
                // The old preset is detached only after the notification, and then the new one
                // takes this location, so both presets' lists follow the change.
                old?.RemoveLocation(this);
                value?.AddLocation(this);
            }
        }

        public Location Location { get; }

        public int LocationNumber
        {
            // Reads and writes the model's field, so edits land in the wrapped Location at once.
            get => Location.locationNumber;
            set
            {
                if (LocationNumber == value)
                    return;
                var oldValue = LocationNumber;
                Location.locationNumber = value;
                var newValue = LocationNumber;
                OnPropertyChanged(nameof(LocationNumber), oldValue, newValue);
            }
        }

        public string Name
        {
            get => Location.name;
            set
            {
                if (string.Equals(Name, value, StringComparison.Ordinal))
                    return;
                var oldValue = Name;
                Location.name = value;
                var newValue = Name;
                OnPropertyChanged(nameof(Name), oldValue, newValue);
            }
        }

        #endregion

        public void MoveToGroup(GroupViewModel newGroup, bool ignoreMinLocationRequirement = false)
        {
            if (group == newGroup)
                return;
            // Unless overridden, a location that is the only one selected in a real group stays
            // put, so no real group is left empty.
            if (!ignoreMinLocationRequirement)
            {
                if (group?.IsNoGroup() == false)
                {
                    if (group?.SelectedLocations?.Count == 1)
                        return;
                }
            }

            // The comparison with false holds only for a non-null group that is not the no-group
            // entry, and only such groups also store the location number in their model.
            if (group?.IsNoGroup() == false)
            {
                group.SelectedLocations.Remove(this);
                _ = group.Group.Locations.Remove(LocationNumber);
            }

            if (newGroup?.IsNoGroup() == false)
            {
                if (!newGroup.SelectedLocations.Contains(this))
                {
                    newGroup.SelectedLocations.Add(this);
                }

                if (!newGroup.Group.Locations.Contains(LocationNumber))
                {
                    newGroup.Group.Locations.Add(LocationNumber);
                }
            }

            // The model's group list ends up holding exactly one number, the new group's or 0 for
            // none. For example, {3, 5} moved to group 2 becomes {2}, while {2} is left untouched.
            if (Location.groups == null)
            {
                Location.groups =
                    new ObservableCollection<int> { newGroup?.GroupNumber ?? 0 };
            }
            else if (Location.groups.Count != 1 ||
                     Location.groups.Single() != (newGroup?.GroupNumber ?? 0))
            {
                // Iterates a copy, since removing from the collection while enumerating it would
                // throw.
                foreach (var id in Location.groups.ToList())
                {
                    _ = Location.groups.Remove(id);
                }

                Location.groups.Add(newGroup?.GroupNumber ?? 0);
            }

            group = newGroup;

            OnPropertyChanged(nameof(Group), null, null);
        }

        public void GroupDeleted(GroupViewModel group)
        {
            // Shifts higher group numbers down by one to close the gap. For example, deleting
            // group 2 turns 4 into 3, while 1 stays.
            for (var i = 0; i < Location.groups.Count; i++)
            {
                if (Location.groups[i] > group.GroupNumber)
                    --Location.groups[i];
            }
        }

        public void PresetDeleted(PresetViewModel preset)
        {
            if (Preset == preset)
                Preset = null;
            if (Location.presets == null)
                return;
            // Removes the deleted number, falls back to 0 if nothing is left, then shifts higher
            // numbers down. For example, {1, 3} losing 1 becomes {3} and then {2}, and {2} losing
            // 2 becomes {0}.
            _ = Location.presets.Remove(preset.Preset.presetNumber);
            if (!Location.presets.Any())
            {
                Location.presets.Add(0);
            }

            for (var i = 0; i < Location.presets.Count; i++)
            {
                if (Location.presets[i] > preset.Preset.presetNumber)
                    --Location.presets[i];
            }
        }


        [SuppressMessage("ReSharper", "RedundantNameQualifier")]
        protected override Dictionary<string, KeyValuePairMutable<bool, Func<string>>> GetValidators() =>
            new Dictionary<string, KeyValuePairMutable<bool, Func<string>>>
            {
            { nameof(Name), new KeyValuePairMutable<bool, Func<string>>(true, NameValidator) },
            { nameof(ViewIsValid), new KeyValuePairMutable<bool, Func<string>>(true, ViewValidator) }
            };

        /// <summary>
        /// An empty string means valid. An empty or null name returns the localized message looked
        /// up in the application's resources.
        /// </summary>
        protected string NameValidator()
        {
            var msg = string.Empty;
            if (string.IsNullOrEmpty(Name))
                msg = (string)Application.Current.TryFindResource("Validation_Location_Name_Required");
            return msg;
        }
    }
}
