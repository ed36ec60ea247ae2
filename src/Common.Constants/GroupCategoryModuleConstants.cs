namespace Common.Constants
{
    /// <summary>
    /// Controller, action and title of portal menu items (table Menus).
    /// </summary>
    public static class GroupCategoryModuleConstants
    {
        public const string GroupCategoryActionName = "GroupCategory";
        public const string GroupCategoryControllerName = "GroupCategory";
    }
}
