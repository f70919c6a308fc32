/*
 * Wraps a UserGroup so its name can be bound in the UI, raising change notifications for both the
 * derived Name and the UserGroup whenever the group is replaced. It reports the view as valid only
 * when every other registered validator flag is true.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using BrivaTia.v210.Concretes;
using QuaveTix.Helpers;

namespace QuaveTix.ViewModels.Users
{
    public class PermissionLevelViewModel : ValidationViewModel
    {
        public string Name => UserGroup?.name;
        
        private UserGroup userGroup;
        public UserGroup UserGroup
        {
            get => userGroup;
            protected set
            {
                // A null passed to the constructor returns here, which leaves Name null.
                if (Equals(userGroup, value))
                    return;
                var oldName = Name;
                var oldVal = UserGroup;
                userGroup = value;
                var newName = Name;
                // Name derives from UserGroup, so its change is raised as well, with the old and
                // new names captured around the assignment.
                OnPropertyChanged(nameof(Name), oldName, newName);
                var newVal = UserGroup;
                OnPropertyChanged(nameof(UserGroup), oldVal, newVal);
            }
        }

        public PermissionLevelViewModel(UserGroup userGroup)
        {
            UserGroup = userGroup;
        }
        
        protected override Dictionary<string, KeyValuePairMutable<bool, Func<string>>> GetValidators()
        {
            return new Dictionary<string, KeyValuePairMutable<bool, Func<string>>>
            {
                {"ViewIsValid", new KeyValuePairMutable<bool, Func<string>>(true, ViewValidator)}
            };
        }

        protected override string ViewValidator()
        {
            var valid = true;
            // ANDs the flags of all validators except this one; with no others registered, the
            // result is true.
            foreach (var pair in Validators.Where(v=> v.Key != "ViewIsValid"))
                valid &= pair.Value.Key;
            ViewIsValid = valid;
            return valid ? string.Empty : (string)Application.Current.FindResource("Validation_Check_All");
        }
    }
}
