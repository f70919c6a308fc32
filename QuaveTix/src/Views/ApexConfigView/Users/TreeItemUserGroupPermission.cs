/*
 * Represents a named tree node of group permissions with nested child nodes.
 */
using BrivaTia.v210.Concretes;
using System;

namespace QuaveTix.Views.ApexConfigView.Users
{
    public class TreeItemUserGroupPermission
    {
        public string Name { get; set; }
        public UserGroupPermission Permissions { get; set; }
        /// <summary>
        /// Starts empty rather than null, so leaf nodes can be iterated safely.
        /// </summary>
        public TreeItemUserGroupPermission[] ChildPermissions { get; set; } = Array.Empty<TreeItemUserGroupPermission>();
    }
}
