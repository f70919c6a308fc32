/*
 * Defines three fixed user levels, Operator, Power User and Administrator, ranked 1 to 3, and
 * looks up each level's display label from application resources.
 */
using System.Collections.Generic;
using System.Windows;

namespace QuaveTix.ViewModels.Users
{
    public class UserLevel
    {
        public static readonly UserLevel UserLevelOperator = new UserLevel{SystemName = "Operator", Level = 1};
        public static readonly UserLevel UserLevelPowerUser = new UserLevel{SystemName = "Power User", Level = 2};
        public static readonly UserLevel UserLevelAdministrator = new UserLevel {SystemName = "Administrator", Level = 3};
        /// <summary>
        /// Builds a new array on each access, in ascending level order.
        /// </summary>
        public static IEnumerable<UserLevel> UserLevels => new [] { UserLevelOperator, UserLevelPowerUser, UserLevelAdministrator };

        /// <summary>
        /// Spaces become underscores in the resource key, so Power User looks up
        /// Label_User_Level_Power_User.
        /// </summary>
        public string DisplayName => (string) Application.Current.TryFindResource("Label_User_Level_" + SystemName.Replace(' ', '_'));
        public string SystemName { get; private set; }
        public int Level { get; private set; }
    }
}
