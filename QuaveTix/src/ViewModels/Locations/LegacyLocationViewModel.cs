/*
 * Holds an editable copy of a LegacyLocation record's six values for binding. The copying
 * constructor fills each property through its setter and turns validation on only after all six
 * are set. The parameterless constructor leaves every value at its default. Each setter ignores an
 * unchanged value and otherwise reports the old and new value through OnPropertyChanged. No
 * validation rules are defined.
 */
using QuaveTix.Helpers;
using Database.Model;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace QuaveTix.ViewModels.Locations
{
    public class LegacyLocationViewModel : ValidationViewModel
    {
        /// <summary>
        /// Backing fields are written only by the property setters below, so every change passes
        /// through the change notification.
        /// </summary>
        private string groupName;
        private int legacyLocationListId;
        private int legacyLocationId;
        private int locationNumber;
        private string name;
        private string shortName;

        public string GroupName
        {
            get => groupName;
            set
            {
                // Ordinal comparison is case-sensitive, so changing "Main" to "main" counts as a
                // change and is reported, while two nulls count as equal and are skipped.
                if (string.Equals(groupName, value, StringComparison.Ordinal)) return;
                var oldValue = GroupName;
                groupName = value;
                var newValue = GroupName;
                OnPropertyChanged(nameof(GroupName), oldValue, newValue);
            }
        }

        public int LegacyLocationListId
        {
            get => legacyLocationListId;
            set
            {
                // Integer properties compare by value, so assigning the same id again raises
                // nothing.
                if (legacyLocationListId == value) return;
                var oldValue = LegacyLocationListId;
                legacyLocationListId = value;
                var newValue = LegacyLocationListId;
                OnPropertyChanged(nameof(LegacyLocationListId), oldValue, newValue);
            }
        }

        public int LegacyLocationId
        {
            get => legacyLocationId;
            set
            {
                if (legacyLocationId == value) return;
                var oldValue = LegacyLocationId;
                legacyLocationId = value;
                var newValue = LegacyLocationId;
                OnPropertyChanged(nameof(LegacyLocationId), oldValue, newValue);
            }
        }

        public int LocationNumber
        {
            get => locationNumber;
            set
            {
                if (locationNumber == value) return;
                var oldValue = LocationNumber;
                locationNumber = value;
                var newValue = LocationNumber;
                OnPropertyChanged(nameof(LocationNumber), oldValue, newValue);
            }
        }

        public string Name
        {
            get => name;
            set
            {
                if (string.Equals(name, value, StringComparison.Ordinal)) return;
                var oldValue = Name;
                name = value;
                var newValue = Name;
                OnPropertyChanged(nameof(Name), oldValue, newValue);
            }
        }

        public string ShortName
        {
            get => shortName;
            set
            {
                if (string.Equals(shortName, value, StringComparison.Ordinal)) return;
                var oldValue = ShortName;
                shortName = value;
                var newValue = ShortName;
                OnPropertyChanged(nameof(ShortName), oldValue, newValue);
            }
        }

        public LegacyLocationViewModel()
        {
        }

        public LegacyLocationViewModel(LegacyLocation location)
        {
            // A null record throws InvalidOperationException before any property is touched.
            if (location == null)
                throw new InvalidOperationException("A LegacyLocation is required to make a LegacyLocationViewModel");

            // Values go through the setters, so each raises its own change notification before
            // EnableValidation is set below.
            GroupName = location.GroupName;
            LegacyLocationId = location.LegacyLocationId;
            LegacyLocationListId = location.LegacyLocationListId;
            LocationNumber = location.LocationNumber;
            Name = location.Name;
            ShortName = location.ShortName;

            EnableValidation = true;
        }

        /// <summary>
        /// An empty validator map means no property of this view model has a rule to check.
        /// </summary>
        [SuppressMessage("ReSharper", "RedundantNameQualifier")]
        protected override Dictionary<string, KeyValuePairMutable<bool, Func<string>>> GetValidators() => new Dictionary<string, KeyValuePairMutable<bool, Func<string>>>();
    }
}
