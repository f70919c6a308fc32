namespace QuaveTix.Annotations
{
    using System;

    /// <summary>
    /// Specifies the type of collection access: to read the collection contents, 
    /// to modify contents of existing items, or to update the collection itself.
    /// </summary>
    [Flags]
    public enum CollectionAccessType
    {
        /// <summary>
        /// Indicates that the method has no effect on the collection.
        /// </summary>
        None = 0,

        /// <summary>
        /// Indicates that the method only performs read-access of the collection contents.
        /// </summary>
        Read = 1,

        /// <summary>
        /// Indicates that the method modifies the contents of any items of collection 
        /// while not changing reference to the items themselves.
        /// </summary>
        ModifyExistingContent = 2,

        /// <summary>
        /// Indicates that the method modifies or copies reference to any items in the collection.
        /// E.g. adding, removing or changing items in the collection can be done by
        /// methods like `List.Add`, `List.Remove` etc.
        /// 
        /// Includes <see cref="ModifyExistingContent"/> action.
        /// </summary>
        UpdatedContent = 4 + ModifyExistingContent
    }
}
