/*
 * Wraps a Group for the WPF UI, exposing its name and number as bindable properties that raise
 * change notifications carrying old and new values. It also keeps the group's lists of recipe,
 * certification and location numbers in step with edits made elsewhere. Group number 0 marks the
 * no-group entry, which ignores recipe and certification edits and refuses location removal. When
 * a recipe, certification or location is deleted, the matching Deleted method shifts the stored
 * numbers down so they still point at the same items. Validation supplies a name rule and a
 * view-level rule to the base class.
 */
using BrivaTia.v200.Concretes;
using QuaveTix.ViewModels.Locations;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;

namespace QuaveTix.ViewModels.Groups
{
    public class GroupViewModel : ValidationViewModel
    {
        public GroupViewModel(Group group)
        {
            Group = group;
            // Starts empty; within this class only RemoveLocation changes it.
            SelectedLocations = new ObservableCollection<LocationViewModel>();
        }
        public ObservableCollection<LocationViewModel> SelectedLocations { get; }

        public string Name
        {
            get => Group.Name;
            set
            {
                // Ordinal comparison, so a change in letter case alone still counts as a change
                // and raises a notification.
                if (string.Equals(Name, value, StringComparison.Ordinal))
                    return;
                // Old and new values are read back through the getter, so the notification reports
                // what the wrapped Group actually holds.
                var oldVal = Name;
                Group.Name = value;
                var newVal = Name;
                OnPropertyChanged(nameof(Name), oldVal, newVal);
            }
        }

        public int GroupNumber
        {
            get => Group.GroupNumber;
            set
            {
                if (GroupNumber == value)
                    return;
                var oldVal = GroupNumber;
                Group.GroupNumber = value;
                var newVal = GroupNumber;
                OnPropertyChanged(nameof(GroupNumber), oldVal, newVal);
            }
        }

        public Group Group { get; }

        public void RemoveRecipe(RecipeViewModel recipe)
        {
            if (IsNoGroup())
                return;
            Group.Recipes.Remove(recipe.Recipe.recipeNumber);
        }

        public void RemoveCertification(CertificationViewModel certification)
        {
            if (IsNoGroup())
                return;
            Group.Certifications.Remove(certification.Certification.certificationNumber);
        }

        /// <summary>
        /// Group number 0 is reserved for the no-group entry; RemoveLocation moves a removed
        /// location into it.
        /// </summary>
        public bool IsNoGroup()
        {
            return Group.GroupNumber == 0;
        }

        public void AddRecipe(RecipeViewModel recipe)
        {
            if (IsNoGroup())
                return;
            Group.Recipes.Add(recipe.Recipe.recipeNumber);
        }

        public void AddCertification(CertificationViewModel certification)
        {
            if (IsNoGroup())
                return;
            Group.Certifications.Add(certification.Certification.certificationNumber);
        }

        /// <summary>
        /// Shifts stored recipe numbers above the deleted one down by one, so deleting recipe 3
        /// turns a list of [2, 5] into [2, 4].
        /// </summary>
        public void RecipeDeleted(RecipeViewModel recipe)
        {
            var groupRecipes = Group.Recipes;
            if (groupRecipes == null)
                return;
            for (var i = 0; i < groupRecipes.Count; i++)
                if (groupRecipes[i] > recipe.Recipe.recipeNumber)
                    groupRecipes[i]--;
        }

        public void CertificationDeleted(CertificationViewModel certification)
        {
            var groupCertifications = Group.Certifications;
            if (groupCertifications == null)
                return;
            for (var i = 0; i < groupCertifications.Count; i++)
                if (groupCertifications[i] > certification.Certification.certificationNumber)
                    groupCertifications[i]--;
        }

        /// <summary>
        /// Applies the same renumbering as RecipeDeleted to location numbers.
        /// </summary>
        public void LocationDeleted(LocationViewModel location)
        {
            for (var i = 0; i < Group.Locations.Count; i++)
                if (Group.Locations[i] > location.LocationNumber)
                    Group.Locations[i]--;
        }

        /// <summary>
        /// Returns false and changes nothing for the no-group entry, when the group has one
        /// location or none, or when the location is not in it. Through this method a group
        /// therefore keeps at least one location.
        /// </summary>
        public bool RemoveLocation(LocationViewModel locationViewModel)
        {
            if (IsNoGroup()
                || Group.Locations.Count <= 1
                || !Group.Locations.Contains(locationViewModel.LocationNumber))
                return false;
            SelectedLocations.Remove(locationViewModel);
            Group.Locations.Remove(locationViewModel.LocationNumber);
            // Iterates over a copy so the removals do not alter the collection being enumerated;
            // the location then belongs to group 0 alone.
            foreach (var group in locationViewModel.Location.groups.ToList())
                locationViewModel.Location.groups.Remove(group);
            locationViewModel.Location.groups.Add(0);
            OnPropertyChanged(nameof(SelectedLocations), null, null);
            return true;
        }

        #region Validation

        /// <summary>
        /// Returns an empty string when valid. An empty name is allowed only on the no-group entry,
        /// and the names "New Group" and "Manual" are always rejected, with the name inserted into
        /// the message.
        /// </summary>
        protected string NameValidator()
        {
            var errorMessage = string.Empty;
            if (string.IsNullOrEmpty(Name) && !IsNoGroup())
                errorMessage = (string) Application.Current.TryFindResource("Validation_Group_Name_Required");
            else if (Name == "New Group" || Name == "Manual")
                errorMessage = string.Format(
                    (string) Application.Current.TryFindResource("Validation_Invalid_Group_Name"), Name);
            return errorMessage;
        }

        /// <summary>
        /// Each entry pairs a validity flag, starting true, with the function that produces the
        /// error text for that key.
        /// </summary>
        protected override Dictionary<string, Helpers.KeyValuePairMutable<bool, Func<string>>> GetValidators()
        {
            return new Dictionary<string, Helpers.KeyValuePairMutable<bool, Func<string>>>
            {
                {nameof(Name), new Helpers.KeyValuePairMutable<bool, Func<string>>(true, NameValidator)},
                {"ViewIsValid", new Helpers.KeyValuePairMutable<bool, Func<string>>(true, ViewValidator)}
            };
        }

        #endregion
    }
}
